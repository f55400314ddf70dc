using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Combined funding approval queues for clients and participants.
    /// </summary>
    public interface IFundingApproval
    {
        /// <summary>
        /// Returns every queue in one model.
        /// </summary>
        FundingApprovalModel GetFundingApprovalList();

        // Client Funding
        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI();

        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII();

        // Participant Funding
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI();

        /// <summary>
        /// Second-stage participant queue, the pair to GetParticipantFundingforApprovalI.
        /// </summary>
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII();
    }
}
