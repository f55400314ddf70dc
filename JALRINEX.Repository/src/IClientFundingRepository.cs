using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientFundingRepository : IRepository<ClientFunding, int>
    {
        /// <summary>
        /// The transaction, workflow, contingent liability and estimated fee collaborators are
        /// settable, so the implementation gets them from its caller;
        /// IContingentLiabilityRepository exposes this interface back, which property wiring after
        /// creation allows.
        /// </summary>
        ITransactionReportRepository TransactionRepository { get; set; }
        IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        IContingentLiabilityRepository ContingentLiabilityRepository { get; set; }
        IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        void Save(ClientFunding model);
        IEnumerable<ClientFundingApprovalModel> GetFundsforApprovalI();
        IEnumerable<ClientFundingApprovalModel> GetFundsforApprovalII();
        ResponseModel FundingApprovalI(ApprovalModel model);
        ResponseModel FundingApprovalII(IEnumerable<ClientFundingApprovalIIModel> model);
        IEnumerable<FundingHistoryListModel> GetFundingHistory(FundingHistorySearchModel model);
        IEnumerable<FundingEmailModel> GetEmailDetails(int[] findingIds);
        int DeleteClientFunding(ClientFundDeleteModel clientFundDelete);
        /// <summary>
        /// Takes a list of contingent ids plus a createdBy id, not a single model like
        /// DeleteClientFunding.
        /// </summary>
        int DeleteContingentFundings(List<int> childContingentIds, int createdBy);
    }
}
