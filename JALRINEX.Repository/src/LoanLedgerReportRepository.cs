/*
 * Returns the loan ledger for a client and sub-loan over an optional date range. It passes seven
 * filter values to one stored procedure and reads all rows into a list.
 */
using System;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class LoanLedgerReportRepository : EntityFrameworkRepository<Transaction, int>, ILoanLedgerReportRepository
    {
        public DbContext Entities { get; set; }

        // constructor used at the time of Dependancy Injection
        public LoanLedgerReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Gets the Loan Ledger Report.
        /// </summary>
        /// <returns></returns>
        public List<LoanLedgerReportListModel> GetLoanLedgerReportList(LoanLedgerReportModel reportFilter)
        {
            try
            {
                // ClientId, SubLoanSetupId, IncludeParticipants, SubLoanType and RecourseId go to
                // the procedure unchanged, so the procedure decides how their zero or default
                // values are treated.
                var param1 = new SqlParameter("ClientId", reportFilter.ClientId);
                var param2 = new SqlParameter("SubLoanSetupId", reportFilter.SubLoanSetupId);
                var param3 = new SqlParameter("IncludeParticipants", reportFilter.IncludeParticipants);
                // A missing start or end date becomes DBNull.Value. For example, a null EndDate
                // with a set StartDate sends only the start bound as a value.
                var param4 = (reportFilter.StartDate == null) ? new SqlParameter("StartDate",DBNull.Value) : new SqlParameter("StartDate", reportFilter.StartDate);
                var param5 = (reportFilter.EndDate == null) ? new SqlParameter("EndDate", DBNull.Value) : new SqlParameter("EndDate", reportFilter.EndDate);
                var param6 = new SqlParameter("SubLoanType", reportFilter.SubLoanType);
                var param7 = new SqlParameter("IsRecourse", reportFilter.RecourseId);
                var param = new[] { param1, param2, param3, param4, param5, param6, param7 };

                // The positional order in the EXEC text must match the procedure's parameter
                // order.
                return ExecuteStoredProcedure<LoanLedgerReportListModel>("EXEC [JALRINEX_SP_GetLoanLedgerReport] @ClientId,@SubLoanSetupId,@IncludeParticipants,@StartDate,@EndDate,@SubLoanType,@IsRecourse", param).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
