using System.Collections.Generic;
using System.Transactions;
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    /// <summary>
    /// Participant funding entries and the two-stage approval flow for them.
    /// </summary>
    public interface IParticipantFunding
    {
        ResponseModel Save(ParticipantFundingModel model);
        IEnumerable<BaseLookup> GetPaymentTypeLookup();
        /// <summary>
        /// Lists entries waiting for the first approval; FundingApprovalII covers the second stage.
        /// </summary>
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI();
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII();
        ResponseModel ApproveParticipantFundingI(ApprovalModel model);
        /// <summary>
        /// Takes many rows at once, so a single call can approve a batch.
        /// </summary>
        ResponseModel FundingApprovalII(IEnumerable<ParticipantFundingApprovalIIModel> model);

        IEnumerable<FundingHistoryListModel> GetParticipantFundingHistory(FundingHistorySearchModel particpantsearch);
        ResponseModel DeleteParticipantFund(ClientFundDeleteModel rec);

        IEnumerable<BaseLookup> GetFeeTypeLookup();
    }
}
