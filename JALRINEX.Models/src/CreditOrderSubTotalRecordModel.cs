/*
 * Holds per-client credit order subtotals: customer and order counts and the total order amount.
 */
namespace JALRINEX.Models
{
    public class CreditOrderSubTotalRecordModel
    {
        /// <summary>
        /// Counts and amount start at zero, and ClientNo starts as an empty string rather than
        /// null; CustomerClientNo is left null.
        /// </summary>
        public CreditOrderSubTotalRecordModel()
        {
            TotalCustomers = 0;
            TotalOrders = 0;
            TotalOrderAmount = decimal.Zero;
            ClientNo = "";
        }
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string CustomerClientNo { get; set; }
        public int TotalCustomers { get; set; }
        public int TotalOrders { get; set; }
        public decimal TotalOrderAmount { get; set; }
    }
}
