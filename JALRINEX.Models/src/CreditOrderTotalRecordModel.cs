/*
 * Holds credit order totals for a client, with customer and order counts, order amount and a
 * transmission date.
 */
using System;
namespace JALRINEX.Models
{
    public class CreditOrderTotalRecordModel
    {
        /// <summary>
        /// Unlike the subtotal record, ClientNo stays null here, and an unset TransmissionDate is
        /// DateTimeOffset.MinValue because the type is not nullable.
        /// </summary>
        public CreditOrderTotalRecordModel()
        {
            TotalCustomers = 0;
            TotalOrders = 0;
            TotalOrderAmount = decimal.Zero;
        }
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string CustomerClientNo { get; set; }
        public int TotalCustomers { get; set; }
        public int TotalOrders { get; set; }
        public decimal TotalOrderAmount { get; set; }
        public DateTimeOffset TransmissionDate { get; set; }
    }
}
