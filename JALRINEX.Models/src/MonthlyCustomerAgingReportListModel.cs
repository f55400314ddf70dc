/*
 * Report row of a customer name and balance. Balance reads zero when unset.
 */
namespace JALRINEX.Models
{
    public class MonthlyCustomerAgingReportListModel
    {
        public string CustomerName { get; set; }

        public decimal Balance { get; set; }
    }
}
