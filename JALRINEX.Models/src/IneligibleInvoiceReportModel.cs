/*
 * Holds the filters for an ineligible invoice report: client, invoice number, account executive,
 * invoice and due dates, an as-of date, reason code and customer, plus a lookups flag and a report
 * type.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class IneligibleInvoiceReportModel
    {

        /// <summary>
        /// ClientId_Fil is an int labelled Client Name, kept apart from the unlabelled ClientId
        /// below.
        /// </summary>
        [DisplayName("Client Name")]
        public int ClientId_Fil { get; set; }

        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }

        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }

        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }

        [DisplayName("Due Date")]
        public DateTimeOffset? DueDate { get; set; }

        /// <summary>
        /// AsofDate is a DateTime? and carries no offset, unlike the two DateTimeOffset? dates
        /// above.
        /// </summary>
        [DisplayName("As of Date")]
        public DateTime? AsofDate { get; set; }

        [DisplayName("Reason Code")]
        public string ReasonCode { get; set; }

        public int ClientId { get; set; }

        /// <summary>
        /// CustomerId is an int with the Customer Name label.
        /// </summary>
        [DisplayName("Customer Name")]

        public int CustomerId { get; set; }
        public bool getLookUps { get; set; }
    public string ReportType { get; set; }


  }

}
