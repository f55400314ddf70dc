/*
 * Declares two queries over Transaction records that take the same ERS_C01ReportModel filter, one
 * returning list rows and one returning export rows.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IERS_C01ReportRepository : IRepository<Transaction, int>
    {
        IEnumerable<ERS_C01ReportListModel> GetERS_C01Report(ERS_C01ReportModel reportFilter);
        IEnumerable<ERS_C01ExportReportModel> GetERS_C01ExportReport(ERS_C01ReportModel reportFilter);
    }
}
