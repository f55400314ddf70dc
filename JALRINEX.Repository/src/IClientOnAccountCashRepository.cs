/*
 * Declares approval, deletion, update and listing of ClientOnAccountCash entries keyed by int,
 * plus a filtered unapplied-cash query. Transaction, client cash and estimated fee repositories
 * are settable properties supplied by the caller.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientOnAccountCashRepository : IRepository<ClientOnAccountCash, int>
    {
        ITransactionReportRepository TransactionRepository { get; set; }
        IClientCashRepository ClientCashRepository { get; set; }
        IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        ResponseModel ApproveNonFactoredCash(ApprovalModel approvalModel);
        /// <summary>
        /// Takes the same ApprovalModel as approval but returns nothing, so a caller gets no
        /// ResponseModel from deletion.
        /// </summary>
        void DeleteNonFactoredCash(ApprovalModel approvalModel);
        ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList();
        IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash);
        void UpdateOnAccountCash(ClientCashLiteModel cashModel);
        IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model);
    }
}
