/*
 * Returns the monthly debtor review report by running a stored procedure with no parameters over a
 * context created in the constructor. The rows are mapped to MonthlyDebtorReviewModel; Transaction
 * is only the generic argument given to the base repository.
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
    /// Entity framework implementation of MonthlyDebtorReviewReport repository
    /// </summary>
    public class MonthlyDebtorReviewReportRepository : EntityFrameworkRepository<Transaction, int>, IMonthlyDebtorReviewReportRepository
    {
        #region Fields

        public DbContext Entities { get; set; }

        #endregion Fields

        #region constructors

        public MonthlyDebtorReviewReportRepository()
        {
            this.Entities = new JALRINEXEntities();

            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public IEnumerable<MonthlyDebtorReviewModel> GetMonthlyDebtorReviewReport()
        {
              try
	        {
                // ToList runs the procedure here, so all rows are read before the method returns;
                // the catch rethrows the exception unchanged.
                return this.ExecuteStoredProcedure<MonthlyDebtorReviewModel>("EXEC [JALRINEX_SP_GetMonthlyDebtorReviewReport]").ToList();
	        }
	        catch (Exception)
	       {
                throw;
	       }
        }
        #endregion Methods
    }
}
