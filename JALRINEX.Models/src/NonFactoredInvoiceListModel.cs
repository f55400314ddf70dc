/*
 * Describes one row of a non-factored invoice list: customer, non-factored and discount amounts,
 * invoice, paid date, check number, reason code and a transaction type.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class NonFactoredInvoiceListModel
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        /// <summary>
        /// Both amounts are nullable, so a row may carry no value instead of 0.
        /// </summary>
        [DisplayName("Non-Factored Amount")]
        public decimal? NonFactoredAmount { get; set; }

        [DisplayName("Discount Amount")]
        public decimal? DiscountAmount { get; set; }

        public int InvoiceId { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("Paid Date")]
        public DateTimeOffset? PaidDate { get; set; }

        [DisplayName("Check No")]
        public string CheckNo { get; set; }

        [DisplayName("Reason Code")]
        public string ReasonCode { get; set; }

    
        /// <summary>
        /// TransType has no DisplayName, so a generated label shows the property name.
        /// </summary>
        public int TransType { get; set; }
    }
}
