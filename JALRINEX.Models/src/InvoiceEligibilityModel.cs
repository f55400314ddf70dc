/*
 * Holds two related invoice eligibility shapes. InvoiceEligibilityListModel is one grid row with
 * client, customer, invoice and eligibility details. InvoiceEligibilityModel is the entry form: it
 * requires a client and a customer, and it holds a sequence of those rows. Both constructors
 * create an empty DocumentModel, so ApprovalDocument is non-null on a new instance.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    /// <summary>
    /// One invoice row, showing both ids and display text for the client and customer.
    /// </summary>
    public class InvoiceEligibilityListModel
    {
        public InvoiceEligibilityListModel()
        {
            ApprovalDocument = new DocumentModel();
        }
        public int Id { get; set; }
        public bool IsSelect { get; set; }
        public int AssignmentId { get; set; }
        [DisplayName("Client")]
        public int ClientId { get; set; }
        [DisplayName("Client")]
        public string ClientName { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }

        [DisplayName("Customer")]
        public int CustomerId { get; set; }
        [DisplayName("Customer")]
        public string CustomerName { get; set; }
        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }
        [DisplayName("PO No")]
        public string PONumber { get; set; }
        /// <summary>
        /// The MM/dd/yyyy format also applies in edit mode, so edited dates render in that format.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }


        /// <summary>
        /// Boolean eligibility under the "Status" label; IsEligibleName below carries its text
        /// form.
        /// </summary>
        [DisplayName("Status")]
        public bool IsEligible { get; set; }

        [DisplayName("Eligibility")]
        public string IsEligibleName { get; set; }

        [DisplayName("InEligible Reason Code")]
        public int InEligiblityId { get; set; }
        /// <summary>
        /// Second reason code id stored next to InEligiblityId; nothing in this class compares the
        /// two.
        /// </summary>
        public int OldInEligiblityId { get; set; }
        [DisplayName("InEligible Reason Code")]
        public string InEligiblityName { get; set; }

        /// <summary>
        /// Nullable, so a row without a gross amount carries null.
        /// </summary>
        [DisplayName("Gross Invoice Amount (N-17)")]
        public decimal? GrossAmount { get; set; }

        public DocumentModel ApprovalDocument { get; set; }
    }
    public class InvoiceEligibilityModel
    {
        public InvoiceEligibilityModel()
        {
            ApprovalDocument = new DocumentModel();
        }
        public int Id { get; set; }
        /// <summary>
        /// A non-nullable int defaults to 0, which fails Range(1, ...), so both ClientId and
        /// CustomerId must be chosen.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Client")]
        public int ClientId { get; set; }
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Customer")]
        [DisplayName("Customer Name (CM-10)")]
        public int CustomerId { get; set; }
        [DisplayName("Customer No (CM-11)")]
        public string CustomerNo { get; set; }
        [DisplayName("Invoice No (CM-15)")]
        public string InvoiceNo { get; set; }
        /// <summary>
        /// No range check, so a reason code of 0 passes validation.
        /// </summary>
        [DisplayName("InEligible Reason Code (CM-37)")]
        public int InEligiblityId { get; set; }
        [DisplayName("Is Eligible")]
        public bool IsEligible { get; set; }
        /// <summary>
        /// Not created in the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public IEnumerable<InvoiceEligibilityListModel> InvoiceEligibilityList { get; set; }

        public DocumentModel ApprovalDocument { get; set; }
    }
}
