/*
 * Declares read-only status views of one client: AR details, AR status, combined status,
 * ineligible detail and a list per loan type. Every member takes the client id as an int.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientStatusRepository : IRepository<ClientDetail, int>
    {
        ClientStatusSetupModel GetClientARDetails(int clientId);
        ClientStatusARModel GetARClientStatus(int clientId);
        IEnumerable<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType);
        ClientStatusCombinedModel GetCombinedClientStatus(int clientId);
        DetailIneligibleModel GetDetailIneligible(int clientId);
    }
}
