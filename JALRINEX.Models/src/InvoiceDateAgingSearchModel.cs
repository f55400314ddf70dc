/*
 * Search criteria for the invoice date aging report, with an assignment document model attached.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class InvoiceDateAgingSearchModel
    {
        public InvoiceDateAgingSearchModel()
        {
            // Eligibility starts at -1. AssignmentDocument is created up front, so it is never
            // null on a new instance.
            this.Eligibility = -1;
            this.AssignmentDocument = new DocumentModel();
        }
        [DisplayName("As of Date")]
        public DateTimeOffset? AsofDate { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        public int Eligibility { get; set; }
        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }
        [DisplayName("PO No.")]
        public string PONumber { get; set; }
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        public string reportType { get; set; }
        /// <summary>
        /// CustomerId is a string while ClientId is an int, so the two are bound differently.
        /// </summary>
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        /// <summary>
        /// PastDue is a string even though its caption is Invoice Date.
        /// </summary>
        [DisplayName("Invoice Date")]
        public string PastDue { get; set; }

        public DocumentModel AssignmentDocument { get; set; }
    }
}
