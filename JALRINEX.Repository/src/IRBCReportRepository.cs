using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Contract for the ZALVOLOR report.
    /// </summary>
    public interface IRBCReportRepository
    {
        /// <summary>
        /// Takes no parameters.
        /// </summary>
        IEnumerable<ZALVOLORReportListModel> GetZALVOLORReport();
    }
}
