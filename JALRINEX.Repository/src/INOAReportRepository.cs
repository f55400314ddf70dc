/*
 * Returns NOA report rows selected by a single NOAReportModel search.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface INOAReportRepository
    {
        IEnumerable<NOAReportListModel> GetNOAReportList(NOAReportModel search);
    }
}
