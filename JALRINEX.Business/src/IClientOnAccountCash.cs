/*
 * Declares on-account cash operations: an approval list, approve and delete actions that both take
 * an ApprovalModel, and unapplied cash queries where the filtered list and the export share one
 * UnappliedCashReportModel search.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALRINEX.Business
{
    public interface IClientOnAccountCash
    {
        ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList();

        ResponseModel ApproveNonFactoredCash(ApprovalModel approvalModel);

        ResponseModel DeleteNonFactoredCash(ApprovalModel approvalModel);

        IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash);

        ReportExportModel ExportUnappliedCash(UnappliedCashReportModel unapplieCash);

        IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model);
   }
}
