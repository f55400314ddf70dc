/*
 * Returns the monthly debtor review report rows; the call takes no filter argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMonthlyDebtorReviewReportRepository
    {
        IEnumerable<MonthlyDebtorReviewModel> GetMonthlyDebtorReviewReport();
    }
}
