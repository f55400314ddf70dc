/*
 * Three report shapes for charge backs: one flat model with the report filters, the overall total,
 * an attached document and per-line fields, and two grid rows. The first grid row gives a total
 * per customer and the second gives invoice-level detail. Date filters here are plain strings,
 * while line dates are DateTime or DateTimeOffset values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;


namespace JALRINEX.Models
{
    public class ChargeBackReportModel
    {
        /// <summary>
        /// Creates the document up front, so ChargeBackDocument is non-null on a new instance; it
        /// can still be set to null later.
        /// </summary>
        public ChargeBackReportModel()
        {
            ChargeBackDocument = new DocumentModel();
        }

        public int ClientId { get; set; }

        [DisplayName("Customer")]
        public int CustomerId { get; set; }

        /// <summary>
        /// Held as text, so this model applies no date format or parsing.
        /// </summary>
        [DisplayName("ChargeBack From Date")]
        public string CB_FromDate { get; set; }
       
        [DisplayName("To Date")]
        public string CB_ToDate { get; set; }
        public decimal? OverallTotalAmount { get; set; }
        public string reportType { get; set; }
        public DocumentModel ChargeBackDocument { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("PONumber")]
        public string PONumber { get; set; }

        /// <summary>
        /// These line dates are non-nullable DateTime, so an unset one reads as DateTime.MinValue;
        /// the grid row below uses nullable DateTimeOffset instead.
        /// </summary>
        [DisplayName("AssignmentPostingDate")]
        public DateTime AssignmentPostingDate { get; set; }

        [DisplayName("AssignmentNumber")]
        public string AssignmentNumber { get; set; }

        [DisplayName("Invoice Date")]
        public DateTime InvoiceDate { get; set; }

        [DisplayName("Gross Amount")]
        public decimal? GrossAmount { get; set; }

        [DisplayName("Charge Back Date")]
        public DateTime ChargeBackDate { get; set; }

        [DisplayName("Charge Back Reason Code")]
        public string ChargeBackReasonCode { get; set; }

        [DisplayName("Dilutive Type")]
        public string DilutiveType { get; set; }

        [DisplayName("Total CB Amount")]
        public decimal? TotalCBAmount { get; set; }
    }

    public class ChargeBackReportModelGrid1
    {
        public int CustomerId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Total CB Amount")]
        public decimal? TotalAmount { get; set; }
    }
    public class ChargeBackReportModelGrid2
    {
        public int CustomerId { get; set; }
        /// <summary>
        /// An empty display name leaves the customer column header blank.
        /// </summary>
        [DisplayName("")]
        public string CustomerName { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("PO No")]
        public string PONumber { get; set; }

        public int InvoiceId { get; set; }
        public int? AssignmentId { get; set; }

        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }

        [DisplayName("ChargeBack Date")]
        public DateTimeOffset? ChargeBackDate { get; set; }

        [DisplayName("Gross Amount")]
        public decimal? GrossAmount { get; set; }
        /// <summary>
        /// Numeric reason code, with ChargeBackReasonCodeDisplay carrying the text shown for it;
        /// Dilutive and DilutiveDisplay follow the same id-plus-text pattern.
        /// </summary>
        public int ChargeBackReasonCode { get; set; }

        [DisplayName("ChargeBack Reason Code")]
        public string ChargeBackReasonCodeDisplay { get; set; }

        [DisplayName("Dilutive")]
        public string DilutiveDisplay { get; set; }
        public int Dilutive { get; set; }

        [DisplayName("Transaction No")]
        public string TransactionNo { get; set; }

        [DisplayName("Notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Labelled Notes like the property above, so both render under the same heading.
        /// </summary>
        [DisplayName("Notes")]
        public string NotesString { get; set; }
    }
}
