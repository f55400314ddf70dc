/*
 * Declares verification reporting: a lookup, a filtered list and an export, the last two driven by
 * a VerificationReportSearchModel.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IVerificationReport
    {
        ResultModel GetLookup();
        IEnumerable<VerificationReportListModel> GetVerificationReport(VerificationReportSearchModel model);
        ReportExportModel ExportVerificationReport(VerificationReportSearchModel search);
    }
}
