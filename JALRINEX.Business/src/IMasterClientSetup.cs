/*
 * Declares master client setup operations: a save that returns ResponseModel and a void update of
 * the same model, reading by client id, a verification lookup, and conversion between client
 * number and id in both directions.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IMasterClientSetup
    {
        ResponseModel Save(MasterClientSetupModel MasterClientSetupModel);

        ResultModel GetMasterClientSetupByClientId(int clientId);

        IEnumerable<BaseLookup> GetVerificationList();

        void UpdateMasterClientSetup(MasterClientSetupModel MasterClientSetupModel);

        string GetClientNoforId(int clientId);

        int GetClientIdforNo(string ClientNo);
    }
}
