/*
 * Declares term change reporting: a lookup, a filtered list and an export, the last two driven by
 * a TermChangeReportModel.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;

namespace JALRINEX.Business
{
    public interface ITermChanges
    {
        ResultModel GetLookup();
        IEnumerable<TermChangeReportListModel> GetTermChangesList(TermChangeReportModel model);
        ReportExportModel ExportTermChangesReport(TermChangeReportModel search);
    }
}
