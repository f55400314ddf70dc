/*
 * Reads client lists through the JALRINEX_SP_GetClientList stored procedure and fills the rate and
 * total fields of a client interest statement. Both list overloads send the same three parameters
 * to the procedure. The parameterless overload sends SQL NULLs and first calls
 * GetClientLoanBalances, while the other sends the caller's ids. assignPricingDetails combines one
 * monthly summary row with totals summed from the statement lines the caller passes in.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public partial class ClientListRepository : EntityFrameworkRepository<ClientDetail, int>, IClientListRepository
    {

        public DbContext Entities { get; set; }
        public ClientListRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Sends DBNull for all three filters, which is not the same as passing 0. ToList runs the
        /// procedure before the method returns.
        /// </summary>
        public IEnumerable<ClientListDataModel> GetClientList()
        {
            // This runs before the list query, and nothing it returns is used here.
            GetClientLoanBalances();
            SqlParameter AccountExective = new SqlParameter("AccountExective", System.DBNull.Value);
            SqlParameter LoanType = new SqlParameter("LoanType", System.DBNull.Value);
            SqlParameter ClientType = new SqlParameter("ClientType", System.DBNull.Value);
            object[] parameters = { AccountExective, LoanType, ClientType };
            IEnumerable<ClientListDataModel> result = (ExecuteStoredProcedure<ClientListDataModel>("EXEC [JALRINEX_SP_GetClientList] @AccountExective, @LoanType, @ClientType", parameters)).ToList();
            return result;
        }

        /// <summary>
        /// The ints are sent as given, so a 0 reaches the procedure as 0, not as NULL.
        /// </summary>
        public IEnumerable<ClientListModel> GetClientList(int accountExecutive, int lType, int cType)
        {
            SqlParameter AccountExective = new SqlParameter("AccountExective", accountExecutive);
            SqlParameter LoanType = new SqlParameter("LoanType", lType);
            SqlParameter ClientType = new SqlParameter("ClientType", cType);
            object[] parameters = { AccountExective, LoanType, ClientType };
            IEnumerable<ClientListModel> result = (ExecuteStoredProcedure<ClientListModel>("EXEC [JALRINEX_SP_GetClientList] @AccountExective, @LoanType, @ClientType", parameters)).ToList();
            return result;
        }

        /// <summary>
        /// Finds the first summary for the same client and sub-loan whose InterestDate falls in the
        /// same calendar month and year as StatementDate. StatementDate must have a value.
        /// </summary>
        public void assignPricingDetails(ClientInterestStatementModel details)
        {
            ClientInterestStatementSummary summary = Entities.Set<ClientInterestStatementSummary>().Where(x => x.ClientId == details.ClientId && x.InterestDate.Value.Year == details.StatementDate.Value.Year && x.SubLoanSetupId == details.SubLoanSetupId && x.InterestDate.Value.Month == details.StatementDate.Value.Month).Select(summary => summary).FirstOrDefault();

            // The rate fields are changed only when a summary exists. Otherwise they keep whatever
            // the caller set.
            if (summary != null)
            {
                details.InterestRate = summary.InterestRate.GetValueOrDefault();
                details.MinimumInterestFee = summary.MinimumInterest.GetValueOrDefault();
                details.CollectedFundsRate = summary.CollectedFundsRate.GetValueOrDefault();
                details.ClearanceDays = summary.ClearanceDays.GetValueOrDefault();
            }

            // Each total skips lines where that field is null, and a null list gives 0. For
            // example, advances of 100, null and 50 total 150.
            details.AdvancesTotal = (details.InterestStatementList != null) ? details.InterestStatementList.Where(x => x.Advances.HasValue).Sum(x => x.Advances.GetValueOrDefault()) : 0;
            details.AdjustmentsTotal = (details.InterestStatementList != null) ? details.InterestStatementList.Where(x => x.Adjustments.HasValue).Sum(x => x.Adjustments.GetValueOrDefault()) : 0;
            details.CollectionsTotal = (details.InterestStatementList != null) ? details.InterestStatementList.Where(x => x.Collections.HasValue).Sum(x => x.Collections.GetValueOrDefault()) : 0;
            details.InterestAmountTotal = (details.InterestStatementList != null) ? details.InterestStatementList.Where(x => x.InterestAmount.HasValue).Sum(x => x.InterestAmount.GetValueOrDefault()) : 0;

            if (summary != null)
            {
                details.InterestFee = summary.InterestFees.GetValueOrDefault();
                details.MinimumInterest = summary.TotalMinimumInterest.GetValueOrDefault();
                details.CollectedFundsInterest = summary.TotalCollectedFundsRate.GetValueOrDefault();
                // The total charged is the sum of the three summary amounts, so 20 + 5 + 3 gives
                // 28. It is set only when a summary was found.
                details.TotalInterestCharged = details.InterestFee + details.MinimumInterest + details.CollectedFundsInterest;
            }
        }
    }
}
