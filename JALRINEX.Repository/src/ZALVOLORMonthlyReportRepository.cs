/*
 * Returns the monthly report by calling a stored procedure with one date parameter over a context
 * created in the constructor. The rows map to ZALVOLORMonthlyReportListModel; Transaction is only
 * the base repository's generic argument.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of ZALVOLOR monthly report repository
    /// </summary>
    public class ZALVOLORMonthlyReportRepository : EntityFrameworkRepository<Transaction, int>, IRBCMonthlyReportRepository
    {
        #region Fields

          public DbContext Entities { get; set; }

        #endregion Fields


        #region constructors

          public ZALVOLORMonthlyReportRepository()
        {
            this.Entities = new JALRINEXEntities();

            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public IEnumerable<ZALVOLORMonthlyReportListModel> GetZALVOLORMonthlyReport()
        {
            try
	        {
                // The DATE value is the current local time with its offset, taken at the moment of
                // the call, so the same call on different days sends different dates; it is bound
                // to @DATE in the command text.
                System.Data.SqlClient.SqlParameter sqlparam = new System.Data.SqlClient.SqlParameter("DATE", DateTimeOffset.Now);
                return this.ExecuteStoredProcedure<ZALVOLORMonthlyReportListModel>("EXEC [JALRINEX_SP_GetZALVOLORReportMonthly] @DATE",sqlparam).ToList();
	        }
	        catch (Exception)
	        {
                throw;
	        }
        }


        #endregion Methods
    }

}
