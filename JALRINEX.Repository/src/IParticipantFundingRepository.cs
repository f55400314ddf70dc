using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    /// <summary>
    /// Participant funding with its two approval stages; transactions and workflow go through the
    /// attached repositories.
    /// </summary>
    public interface IParticipantFundingRepository : IRepository<ParticipantFunding, int>
    {
        ITransactionReportRepository TransactionRepository { get; set; }
        IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        /// <summary>
        /// The funding repository calls this to refresh estimated fees.
        /// </summary>
        IParticipantEstimatedFeeRepository ParticipantEstimatedFeeRepository { get; set; }

        void Save(ParticipantFunding model);

        /// <summary>
        /// Fundings still waiting for the first approval stage.
        /// </summary>
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalI();

        /// <summary>
        /// Fundings waiting for the second approval stage.
        /// </summary>
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII();

        /// <summary>
        /// The first stage approves through a single ApprovalModel.
        /// </summary>
        ResponseModel FundingApprovalI(ApprovalModel model);

        /// <summary>
        /// The second stage takes one model per funding.
        /// </summary>
        ResponseModel FundingApprovalII(IEnumerable<ParticipantFundingApprovalIIModel> model);

        IEnumerable<FundingHistoryListModel> GetParticipantFundingHistory(FundingHistorySearchModel model);

        /// <summary>
        /// Email details for the given funding ids.
        /// </summary>
        IEnumerable<FundingEmailModel> GetEmailDetails(int[] findingIds);

        int DeleteParticipantFunding(ClientFundDeleteModel clientFundDelete);
    }
}
