/*
 * Declares client maintenance operations: saving a maintenance model, lookup models, sub loan
 * queries per client id or client number, and reads of a maintenance record and its contingent
 * funding.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;

namespace JALRINEX.Business
{
    public interface IClientMaintenance
    {
        ResponseModel Save(ClientMaintenanceModel model);
        ClientMaintenanceLookupModel GetLookup();
        /// <summary>
        /// Overload of GetLookup that takes a user id; the parameterless form above returns the
        /// same model type.
        /// </summary>
        ClientMaintenanceLookupModel GetLookup(int userId);
        ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan);

        IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientid);

        ClientMaintenanceClientLookupModel GetSubLoanbyClientNo(string clientNo);

        ResultModel GetClientMaintenance(int id);

        ClientMaintenanceModel GetbyId(int id);

        ResultModel GetContingentFundingbyId(int maintenanceId, int contingentId);
    }
}
