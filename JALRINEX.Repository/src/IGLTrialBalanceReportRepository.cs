/*
 * Declares one parameterless query returning GL trial balance report rows.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IGLTrialBalanceReportRepository
    {
        IEnumerable<GLTrialBalanceReportListModel> GetGLTrialBalanceReport();
    }
}
