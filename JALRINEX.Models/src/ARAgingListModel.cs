/*
 * Holds one row of an aging listing: client, customer and invoice ids and names, six nullable
 * amounts split by day range plus a nullable balance, invoice and due dates, and status and notes
 * text. The DisplayName attributes supply the labels that views and metadata show in place of the
 * property names.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ARAgingListModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public int InvoiceId { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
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
        public decimal? Days_Above120 { get; set; }
        public decimal? Balance { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        [DisplayName("PO No")]
        public string PONumber { get; set; }
        [DisplayName("Invoice Date")]
        public DateTimeOffset InvoiceDate { get; set; }
        [DisplayName("Due Date")]
        public DateTimeOffset DueDate { get; set; }
        public string Status { get; set; }
        public int AssignmentId { get; set; }
        [DisplayName("Notes")]
        public string Notes { get; set; }
        /// <summary>
        /// Notes and NotesString both carry the label Notes, and EligibilityStatus is labelled
        /// Status, which is also the label Status gets from its own name, so views showing these
        /// pairs print identical headers.
        /// </summary>
        [DisplayName("Notes")]
        public string NotesString { get; set; }
        [DisplayName("Status")]
        public string EligibilityStatus { get; set; }
    }
}
