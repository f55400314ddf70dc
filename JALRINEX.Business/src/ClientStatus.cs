/*
 * Serves client status queries as a thin pass-through: each method forwards its client id, and the
 * loan type where one is given, to the repository supplied at construction. It returns the
 * repository's result unchanged, with no checks or transformation of its own.
 */
using JALRINEX.Repository;
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public class ClientStatus : IClientStatus
    {
        /// <summary>
        /// The public setter lets the repository be replaced after construction, and every query
        /// reads this property at the moment it is called.
        /// </summary>
        public IClientStatusRepository Repository { get; set; }
        public ClientStatus(IClientStatusRepository repository)
        {
            this.Repository = repository;
        }
        public ClientStatusSetupModel GetClientAR(int clientId)
        {
            return this.Repository.GetClientARDetails(clientId);
        }
        public ClientStatusARModel GetARClientStatus(int clientId)
        {
            return this.Repository.GetARClientStatus(clientId);
        }
        public IEnumerable<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType)
        {
            return this.Repository.GetClientStatusbyType(clientId, loanType);
        }
        public ClientStatusCombinedModel GetCompainedClientStatus(int clientId)
        {
            return this.Repository.GetCombinedClientStatus(clientId);
        }
        public DetailIneligibleModel GetDetailIneligible(int clientId)
        {
            return this.Repository.GetDetailIneligible(clientId);
        }
    }
}
