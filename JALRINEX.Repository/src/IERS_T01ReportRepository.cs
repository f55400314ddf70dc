/*
 * Declares two queries over Transaction records that take the same ERS_T01ReportModel filter, one
 * returning list rows and one returning export rows.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IERS_T01ReportRepository : IRepository<Transaction, int>
    {
        IEnumerable<ERS_T01ReportListModel> GetERS_T01Report(ERS_T01ReportModel reportFilter);
        IEnumerable<ERS_T01ExportReportModel> GetERS_T01ExportReport(ERS_T01ReportModel reportFilter);
    }
}
