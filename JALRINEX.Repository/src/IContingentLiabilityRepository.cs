/*
 * Declares the contingent liability workflow: a queue list per workflow rule, bulk release,
 * approval and deletion reporting through ResponseModel, and funding approval, status update and
 * restore on funding delete. A settable ClientFundingRepository property links it to the funding
 * repository, which exposes this interface in turn.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IContingentLiabilityRepository
    {
        IClientFundingRepository ClientFundingRepository { get; set; }
        bool IsControlNumberPresent(int id, string number);
        IEnumerable<BaseLookup> getLiabilityTypeLookUp();
        IEnumerable<ContingentLiabilityQueueModel> getContingentQueueList(int workflowruleId);
        ResponseModel BulkContingentLiabilityRelease(ContingentLiabilityApprovalModel cont);
        ResponseModel BulkContingentLiabilityApprove(ContingentLiabilityApprovalModel cont);
        ResponseModel BulkContingentLiabilityDelete(ContingentLiabilityApprovalModel cont);
        ContingentFundingInitialiseModel getContingentByMaintenance(int maintenanceId, int contingentId);
        bool UpdateContingetStatus(ClientFundingModel fund);
        /// <summary>
        /// keepContext defaults to false, so callers that omit it get the false path.
        /// </summary>
        bool ApproverContingentFunding(ContingentFundingApprovalModel apprvRec, bool keepContext = false);
        int RestoreContingentOnFundingDelete(RestoreContingentModel contingent);
    }
}
