/*
 * Returns the MonthlyGLTrialBalance report rows; the call takes no filter or period argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMonthlyGLTrialBalanceReportRepository
    {
        IEnumerable<MonthlyGLTrialBalanceReportListModel> GetMonthlyGLTrialBalanceReport();
    }
}
