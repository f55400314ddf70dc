/*
 * Returns the monthly AR aging and monthly customer aging reports; neither call takes a filter
 * argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMonthlyAgingReportRepository
    {
        IEnumerable<MonthlyARAgingReportListModel> GetMonthlyARAgingReport();
        IEnumerable<MonthlyCustomerAgingReportListModel> GetMonthlyCustomerAgingReport();
    }
}
