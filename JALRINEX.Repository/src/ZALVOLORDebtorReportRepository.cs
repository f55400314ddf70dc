/*
 * Returns the debtor AR balance report by running a stored procedure with no parameters over a
 * context created in the constructor. Rows are mapped to ZALVOLORDebtorReportModel; Transaction
 * only serves as the base repository's generic argument.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of ZALVOLORDebtorReport repository
    /// </summary>
    public class ZALVOLORDebtorReportRepository : EntityFrameworkRepository<Transaction, int>, IRBCDebtorReportRepository
    {
        #region Fields

        public DbContext Entities { get; set; }

        #endregion Fields

        #region constructors

        public ZALVOLORDebtorReportRepository()
        {
            this.Entities = new JALRINEXEntities();

            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public IEnumerable<ZALVOLORDebtorReportModel> GetZALVOLORDebtorReport()
        {
              try
	        {
                // ToList runs the procedure immediately so all rows are read inside the try; the
                // catch just rethrows.
                return this.ExecuteStoredProcedure<ZALVOLORDebtorReportModel>("EXEC [JALRINEX_SP_GetZALVOLORDebtorARBalanceReport]").ToList();
	        }
	        catch (Exception)
	       {
                throw;
	       }
        }
        #endregion Methods
    }
}
