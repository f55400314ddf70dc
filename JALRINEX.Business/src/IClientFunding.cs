using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Transactions;

namespace JALRINEX.Business
{
    /// <summary>
    /// Client funding save, two-stage approval, history and deletion.
    /// </summary>
    public interface IClientFunding
    {

        ResponseModel Save(ClientFundingModel model);

        ResultModel GetFeeTypeLookup(int clientId);

        string GetSubLoanTypeName(int typeId);

        /// <summary>
        /// Approval runs in two stages, and each stage has its own queue.
        /// </summary>
        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI();

        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII();

        ResponseModel ApproveFundingI(ApprovalModel model);

        /// <summary>
        /// The second stage takes a batch of approvals in one call, while ApproveFundingI takes a
        /// single ApprovalModel.
        /// </summary>
        ResponseModel FundingApprovalII(IEnumerable<ClientFundingApprovalIIModel> model);

        IEnumerable<FundingHistoryListModel> GetClientFundingHistory(FundingHistorySearchModel fundingsearch);

        FundingHistoryLookupModel GetFundingHistoryLookup();

        ResponseModel DeleteClientFund(ClientFundDeleteModel rec);

        /// <summary>
        /// The amount is scoped to one client and one sub-loan setup.
        /// </summary>
        decimal GetAvailableAmount(int clientId, int subloanSetupId);
    }
}
