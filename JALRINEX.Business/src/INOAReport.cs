/*
 * Declares NOA report lookups, a list and an export, the last two sharing NOAReportModel.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface INOAReport
    {
        ResultModel getNOALookUps();

        IEnumerable<NOAReportListModel> GetNOAReportList(NOAReportModel search);

        ReportExportModel ExportNOAReport(NOAReportModel search);
    }
}
