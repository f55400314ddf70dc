/*
 * Holds one row of an ineligible-invoice listing: client and customer ids and names, invoice
 * details, a reason code, and the balance split into aging buckets from current through 120+ days.
 * DisplayName attributes give the column labels, which differ from several property names.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class IneligibleInvoiceListModel
    {
        public int CustomerId { get; set; }
        public int InvoiceId { get; set; }
        public int ClientId { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Ineligible Amount")]
        public decimal IneligibleAmount { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        [DisplayName("Invoice Date")]
        public System.DateTimeOffset? InvoiceDate { get; set; }
        [DisplayName("Due Date")]
        public System.DateTimeOffset? DueDate { get; set; }
        [DisplayName("Reason Code")]
        public string ReasonCode { get; set; }
        /// <summary>
        /// The label hides the trailing underscore, so Current_ displays as "Current".
        /// </summary>
        [DisplayName("Current")]
        public decimal Current_ { get; set; }
        [DisplayName("1-30")]
        public decimal Days_1_30 { get; set; }
        [DisplayName("31-60")]
        public decimal Days_31_60 { get; set; }
        [DisplayName("61-90")]
        public decimal Days_61_90 { get; set; }
        [DisplayName("91-120")]
        public decimal Days_91_120 { get; set; }
        [DisplayName("120+")]
        public decimal Days_above120 { get; set; }
        /// <summary>
        /// Displayed as "Balance"; nothing in this class sums the aging buckets into it, so it
        /// holds whatever value is supplied.
        /// </summary>
        [DisplayName("Balance")]
        public decimal Subtotal { get; set; }
        /// <summary>
        /// Typed decimal?, so it holds a number or null rather than text.
        /// </summary>
        [DisplayName("Notes")]
        public decimal? Notes { get; set; }

    }
}
