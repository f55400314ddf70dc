/*
 * One invoice row in a client cash application, combining the invoice details with selection,
 * payment and adjustment values. The invoice date is nullable, while the due date is kept as text,
 * so the two need different handling when formatted or compared. Amounts that may not have been
 * recorded yet are nullable decimals. The paid, discount and shortage amounts are all of this
 * kind, so callers must treat null separately from zero.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientCashInvoiceModel
    {
        public int Id { get; set; }

        public int ClientId { get; set; }
        public int AssignmentId { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Marks whether the row is picked in a selection list. Nothing in this class reads it.
        /// </summary>
        public bool IsSelect { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Invoice No. (CM-15)")]
        public string InvoiceNo { get; set; }

        [DisplayName("PO No")]
        public string PONumber { get; set; }

        [DisplayName("Invoice Date (CM-16)")]
        public DateTimeOffset? InvoiceDate { get; set; }

        [DisplayName("Invoice Amount (CM-17)")]
        public decimal InvoiceAmount { get; set; }
        /// <summary>
        /// Both InvoiceAmount and GrossAmount show the same field code in their labels. Each is
        /// still stored on its own, and nothing here derives one from the other.
        /// </summary>
        [DisplayName("Gross Invoice Amount (CM-17)")]
        public decimal GrossAmount { get; set; }
        [DisplayName("Paid Amount (CM-18)")]
        public decimal? PaidAmount { get; set; }

        [DisplayName("Status (CM-19)")]
        public string Status { get; set; }
        public string ChargeBackReasonCode { get; set; }

        [DisplayName("Documents (CM-20)")]
        public string Documents { get; set; }

        [DisplayName("Due Date (CM-19)")]
        public string DueDate { get; set; }

        public string PaymentStatus { get; set; }

        public decimal? DiscountAmount { get; set; }
        public decimal? ShortageAmount { get; set; }
    }
}
