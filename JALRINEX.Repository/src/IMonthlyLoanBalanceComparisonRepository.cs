/*
 * Returns the monthly loan balance comparison review rows; the call takes no filter or period
 * argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMonthlyLoanBalanceComparisonRepository
    {
        IEnumerable<MonthlyLoanBalanceComparisonReviewModel> GetMonthlyLoanBalanceReviewReport();
    }
}
