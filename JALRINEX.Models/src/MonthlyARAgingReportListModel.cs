/*
 * Report row pairing a client name and a customer name with a non-nullable balance.
 */
namespace JALRINEX.Models
{
    public class MonthlyARAgingReportListModel
    {
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
        public decimal Balance { get; set; }
    }
}
