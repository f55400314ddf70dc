/*
 * Declares contingent liability operations: type lookups, queue and release lists, approval,
 * document generation, loading by maintenance and contingent ids, and a status update driven by a
 * client funding model.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IContingentLiability
    {
        IEnumerable<BaseLookup> getLiabilityTypeLookUp();

        /// <summary>
        /// Takes the record id alongside the control number, so the check can be made relative to a
        /// given record.
        /// </summary>
        bool IsControlNumberPresent(int id, string controlnumber);

        IEnumerable<ContingentLiabilityQueueModel> getContingentQueueList();

        IEnumerable<ContingentLiabilityQueueModel> getContingentQueueReleaseAndCloseInitiatedList();

        ResponseModel ContingentLiabilityApproval(ContingentLiabilityApprovalModel cont);
        /// <summary>
        /// Returns the generated document as a byte array, not as a file path.
        /// </summary>
        byte[] generateContingentDoc(ContingentLiabilityModel con);

        IEnumerable<ContingentLiabilityQueueModel> getContingentReleaseList();

        ContingentFundingInitialiseModel getContingentByMaintenance(int maintenanceId, int contingentId);

        bool UpdateContingetStatus(ClientFundingModel fund);
    }
}
