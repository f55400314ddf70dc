/*
 * Declares client status queries, each taking a client id, that return AR, inventory, combined and
 * ineligible detail models; the inventory query is further filtered by loan type.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IClientStatus
    {
        ClientStatusSetupModel GetClientAR(int clientId);

        ClientStatusARModel GetARClientStatus(int clientId);

        System.Collections.Generic.IEnumerable<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType);

        ClientStatusCombinedModel GetCompainedClientStatus(int clientId);

        DetailIneligibleModel GetDetailIneligible(int clientId);
    }
}
