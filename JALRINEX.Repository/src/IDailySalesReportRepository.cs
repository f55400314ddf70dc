/*
 * Declares one parameterless query returning daily sales report rows.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IDailySalesReportRepository
    {
        IEnumerable<DailySalesReportListModel> GetDailySalesReport();
    }
}
