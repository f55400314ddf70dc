/*
 * Returns the monthly sales report rows; the call takes no filter argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMonthlySalesReportRepository
    {
        IEnumerable<MonthlySalesReportListModel> GetMonthlySalesReport();
    }
}
