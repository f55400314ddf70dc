/*
 * Handles invoice term changes. It saves a change, lists the changes awaiting approval, approves
 * or deletes changes through one TermsChangeUpdateModel, and reports changes filtered by a
 * TermChangeReportModel.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ITermsChangeRepository
    {
        int Save(InvoiceTermChange terms);

        IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList();

        int DeleteTermChange(TermsChangeUpdateModel termChange);

        int ApproveTermChanges(TermsChangeUpdateModel termChange);
        IEnumerable<TermChangeReportListModel> GetTermChangeList(TermChangeReportModel model);
    }
}
