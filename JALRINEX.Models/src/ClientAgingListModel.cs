/*
 * Describes one invoice line of a client aging report: the customer, assignment and invoice
 * identifiers, dates, amounts, aging buckets and verification state. Column headers come from the
 * DisplayName attributes.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientAgingListModel
    {
        /// <summary>
        /// The constructor does nothing, so reference properties start null and numeric ones start
        /// at zero.
        /// </summary>
        public ClientAgingListModel()
        {
            
        }

        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        public int AssignmentId { get; set; }

        [DisplayName("Assignment No")]
        public string AssignmentNo { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("PO No")]
        public string PONumber { get; set; }

        [DisplayName("Invoice Date")]
        public DateTimeOffset InvoiceDate { get; set; }

        [DisplayName("Due Date")]
        public DateTimeOffset DueDate { get; set; }

        /// <summary>
        /// Discount, gross and net amounts are nullable, unlike the bucket amounts below, so a row
        /// may have none of them.
        /// </summary>
        [DisplayName("Discount")]
        public decimal? DiscountAmount { get; set; }

        [DisplayName("Gross Amount")]
        public decimal? GrossAmount { get; set; }

        [DisplayName("Net Amount")]
        public decimal? InvoiceAmount { get; set; }
        /// <summary>
        /// Each bucket is a non-nullable decimal, so a bucket with no amount shows 0, and its
        /// header text, such as "1-30", names the day range. Subtotal is stored as given and is not
        /// summed here.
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
        public decimal Days_Above120 { get; set; }
        [DisplayName("Sub Total")]
        public decimal Subtotal { get; set; }

        /// <summary>
        /// Notes is headed "Verification Notes" and Notestring is headed "Notes", so the labels do
        /// not follow the property names.
        /// </summary>
        [DisplayName("Verification Notes")]
        public string Notes { get; set; }

        [DisplayName("Notes")]
        public string Notestring { get; set; }

        public string InvoiceDueDate { get; set; }

        [DisplayName("Status")]
        public string EligibilityStatus { get; set; }
        public bool IsEligible { get; set; }

        [DisplayName("Verified")]
        public string IsVerified { get; set; }
    }
}
