/*
 * One customer aging row. It holds client, customer and invoice identifiers, balances spread
 * across day buckets from current to over 120, gross, discount and net amounts, and invoice
 * details. DisplayName supplies the column headings.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CustomerAgingListModel
    {
        public int? ClientId { get; set; }

        public int? CustomerId { get; set; }

        public int? InvoiceId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        /// <summary>
        /// Bucket amounts are nullable, so a missing bucket stays null instead of showing as zero.
        /// </summary>
        [DisplayName("Current")]
        public decimal? Current_ { get; set; }

        [DisplayName("1-30")]
        public decimal? Days_1_30 { get; set; }

        [DisplayName("31-60")]
        public decimal? Days_31_60 { get; set; }

        [DisplayName("61-90")]
        public decimal? Days_61_90 { get; set; }

        [DisplayName("91-120")]
        public decimal? Days_91_120 { get; set; }

        [DisplayName("120+")]
        public decimal? Days_above120 { get; set; }

        public decimal? Balance { get; set; }

        [DisplayName("GrossAmount")]
        public decimal? GrossAmount { get; set; }

        public decimal? Discount { get; set; }

        [DisplayName("Net Amount")]
        public decimal? NetAmount { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("Assignment No")]
        public string AssignmentNumber { get; set; }

        [DisplayName("PO No")]
        public string PONumber { get; set; }

        /// <summary>
        /// InvoiceDate and DueDate are non-nullable, so an unset value is DateTimeOffset.MinValue
        /// rather than null, unlike the ids above.
        /// </summary>
        [DisplayName("Invoice Date")]
        public DateTimeOffset InvoiceDate { get; set; }

        [DisplayName("Due Date")]
        public DateTimeOffset DueDate { get; set; }

        public string Status { get; set; }
        /// <summary>
        /// PastDue is an int here, while CustomerAgingModel takes PastDue as a string filter.
        /// </summary>
        public int PastDue { get; set; }
    }
}
