/*
 * Returns verification analysis report rows; the call takes no filter argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IVerificationAnalysisReportRepository
    {
        IEnumerable<VerificationAnalysisReportListModel> GetVerificationAnalysisReport();
    }
}
