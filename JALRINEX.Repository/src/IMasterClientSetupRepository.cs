/*
 * Declares master client setup storage keyed by int: saving, per-client retrieval, conversion
 * between client id and client number both ways, set-aside updates and short pay percentage, with
 * a settable sub-loan setup repository.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IMasterClientSetupRepository : IRepository<MasterClientSetup, int>
    {
        ISubLoanSetupRepository SubLoanSetupRepository { get; set; }
        int Save(MasterClientSetup MasterClientSetupDetail);
        MasterClientSetup GetMasterClientSetupByClientId(int clientId);
        string GetClientNoforId(int ClientId);
        int GetClientIdforNo(string ClientNo);
        /// <summary>
        /// The set-aside amount is a nullable decimal, so a caller may pass null.
        /// </summary>
        void UpdateMasterClientSetup(decimal? ineligibleSetAside, int id);
        decimal GetShortPayPercentage(int clientId);
        Dictionary<string, string> GetClientDetailforId(int clientId);
    }  
}
