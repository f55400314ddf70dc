using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Contract for the ZALVOLOR debtor report.
    /// </summary>
    public interface IRBCDebtorReportRepository
    {
        /// <summary>
        /// Takes no parameters.
        /// </summary>
        IEnumerable<ZALVOLORDebtorReportModel> GetZALVOLORDebtorReport();
    }
}
