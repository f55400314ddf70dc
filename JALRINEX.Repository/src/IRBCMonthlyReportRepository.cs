using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Contract for the ZALVOLOR monthly report.
    /// </summary>
    public interface IRBCMonthlyReportRepository
    {
        /// <summary>
        /// Takes no parameters.
        /// </summary>
        IEnumerable<ZALVOLORMonthlyReportListModel> GetZALVOLORMonthlyReport();
    }
}
