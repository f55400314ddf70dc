/*
 * Declares reporting queries over ClientDetail records: client lists, sub-loan lists, loan
 * balances and an interest statement built from a search model.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using System.Collections;

namespace JALRINEX.Repository
{
    public interface IClientListRepository : IRepository<ClientDetail, int>
    {
        IEnumerable<ClientListDataModel> GetClientList();
        IEnumerable<ClientListModel> GetSubLoanList();
        IEnumerable<ClientLoanBalancesModel> GetClientLoanBalances();
        ClientInterestStatementModel GetClientInterestStatementList(InterestStatementSearchModel interestsearch);
        /// <summary>
        /// Returns void and takes the statement model, so anything it assigns reaches the caller
        /// only through the passed object or storage.
        /// </summary>
        void assignPricingDetails(ClientInterestStatementModel details);
        /// <summary>
        /// This overload filters by three int criteria and yields ClientListModel, unlike the
        /// parameterless form, which yields ClientListDataModel.
        /// </summary>
        IEnumerable<ClientListModel> GetClientList(int accountExecutive, int lType, int cType);
    }    
}
