using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    /// <summary>
    /// This part of the client list repository: sub-loan list, client loan balances and the
    /// client interest statement.
    /// </summary>
    public partial class ClientListRepository
    {
        /// <summary>
        /// The sub-loan rows of the client list procedure: ClientType set to sub-loan, the other
        /// two filters DBNull.
        /// </summary>
        public IEnumerable<ClientListModel> GetSubLoanList()
        {
            SqlParameter AccountExective = new SqlParameter("AccountExective", System.DBNull.Value);
            SqlParameter LoanType = new SqlParameter("LoanType", System.DBNull.Value);
            SqlParameter ClientType = new SqlParameter("ClientType", (int)GlobalEnums.MasterClientType.SubLoan);
            object[] parameters = { AccountExective, LoanType, ClientType };
            return ExecuteStoredProcedure<ClientListModel>("EXEC [JALRINEX_SP_GetClientList] @AccountExective, @LoanType, @ClientType", parameters)
                .Where(x => x.clientTypeId == (int)GlobalEnums.MasterClientType.SubLoan).ToList();
        }

        /// <summary>
        /// Loan balance per client over its active, unarchived non-participant transactions:
        /// fees + client advances + write-offs - collected amount (null sums count as 0).
        /// </summary>
        public IEnumerable<ClientLoanBalancesModel> GetClientLoanBalances()
        {
            return Entities.Set<Transaction>().Where(x => x.IsActive == true && x.IsArchive == false && x.ClientId > 0 && !(x.ParticipantId > 0))
                .GroupBy(trn => trn.ClientId).Select(g => new ClientLoanBalancesModel()
                {
                    ClientId = g.Key ?? 0,
                    ClientLoanBalance = (g.Sum(y => y.Fees) ?? 0) + (g.Sum(y => y.ClientAdvances) ?? 0) + (g.Sum(y => y.WriteOff) ?? 0) - (g.Sum(y => y.CollectedAmount) ?? 0)
                }).ToList();
        }

        /// <summary>
        /// The interest statement of one client sub-loan for the month of StatementDate: client
        /// header, the daily interest rows of that month, then pricing and totals from the summary.
        /// </summary>
        public ClientInterestStatementModel GetClientInterestStatementList(InterestStatementSearchModel interestsearch)
        {
            var statementDate = interestsearch.StatementDate.Value;
            var details = (from client in Entities.Set<ClientDetail>().Where(x => x.Id == interestsearch.ClientId)
                           join setup in Entities.Set<MasterClientSetup>() on client.Id equals setup.ClientId into setups
                           from setup in setups.DefaultIfEmpty()
                           select new ClientInterestStatementModel
                           {
                               ClientId = client.Id,
                               ClientName = client.CompanyName,
                               ClientNo = setup.ClientNo,
                               Address = client.Address,
                               City = client.City,
                               State = client.State,
                               Zip = client.Zip
                           }).FirstOrDefault() ?? new ClientInterestStatementModel { ClientId = interestsearch.ClientId };
            details.SubLoanSetupId = interestsearch.SubLoanSetupId;
            details.StatementDate = statementDate;
            details.InterestStatementSearch = interestsearch;
            details.LoanTypeName = (from subLoan in Entities.Set<SubLoanSetup>().Where(x => x.Id == interestsearch.SubLoanSetupId)
                                    join loanType in Entities.Set<LoanType>() on subLoan.SubLoanType equals loanType.Id
                                    select loanType.Type).FirstOrDefault();
            details.InterestStatementList = Entities.Set<ClientInterestStatementReport>()
                .Where(x => x.ClientId == interestsearch.ClientId && x.SubLoanSetupId == interestsearch.SubLoanSetupId && x.InterestDate.Value.Year == statementDate.Year && x.InterestDate.Value.Month == statementDate.Month)
                .OrderBy(x => x.InterestDate).ToList()
                .Select(x => new ClientInterestStatementListModel
                {
                    Id = x.Id,
                    ClientId = x.ClientId,
                    SubLoanSetupId = x.SubLoanSetupId,
                    InterestDate = x.InterestDate.HasValue ? x.InterestDate.Value.ToString("MM/dd/yyyy") : null,
                    Advances = x.Advances,
                    Collections = x.Collections,
                    Adjustments = x.Adjustments,
                    LoanBalance = x.LoanBalance,
                    InterestAmount = x.InterestAmount
                }).ToList();
            assignPricingDetails(details);
            return details;
        }
    }
}
