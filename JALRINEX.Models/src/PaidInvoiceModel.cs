/*
 * Holds one paid invoice row with its amounts, dates and references, along with fields for
 * customer, invoice number and paid date range. It also holds nested non-factored, charge-back and
 * document models that the constructor builds.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class PaidInvoiceModel
    {
        public PaidInvoiceModel()
        {
            // NonFactored builds its own NonFactoredRemittanceDocument, so constructing this model
            // also creates that inner document, which is separate from DocumentModel.
            NonFactored = new NonFactoredInvoiceModel();
            DocumentModel = new DocumentModel();
            ChargeBackReport = new ChargeBackReportModel();
        }

        public Int32 AssignmentId { get; set; }
		 public Int32 ClientId { get; set; }
        public Int32 CustomerId { get; set; }

        public Int32 InvoiceId { get; set; }
		[DisplayName("Customer")]
        public Int32 CustomerName_DDL { get; set; }
		
		[DisplayName("Invoice No")]
        public string InvoiceNo_IF { get; set; }       
        
        /// <summary>
        /// The date range is kept as strings, so this type does no date parsing, and an
        /// out-of-order or unparseable range is not caught here.
        /// </summary>
        [DisplayName("Paid Date  From")]
        public string PaidDate_From { get; set; }
        [DisplayName("To")]
        public string PaidDate_To { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        /// <summary>
        /// GrossAmount, CollectedAmount and InvoiceDeductions are non-nullable decimals that
        /// default to 0; no relation among them is enforced here.
        /// </summary>
        [DisplayName("Gross Amount")]
        public decimal GrossAmount { get; set; }

        [DisplayName("Collected Amount")]
        public decimal CollectedAmount { get; set; }
        
        [DisplayName("Invoice Deductions")]
        public decimal InvoiceDeductions { get; set; }
        
        public String Type { get; set; }

        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }
        
        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("Paid Date")]
        public DateTimeOffset? PaidDate { get; set; }
        
        [DisplayName("Check No")]
        public string CheckNo { get; set; }

        [DisplayName("AssignmentPostingDate")]
        public DateTimeOffset? AssignmentPostingDate { get; set; }

        [DisplayName("AssignmentNumber")]
        public string AssignmentNumber { get; set; }
        
        public int? DocumentId { get; set; }
        
        public string RemittanceDocuments { get; set; }

        public string reportType { get; set; }
        
        public Int32 TransType { get; set; }
        
        public NonFactoredInvoiceModel NonFactored { get; set; }
        
        public ChargeBackReportModel ChargeBackReport { get; set; }
        
        public DocumentModel DocumentModel { get; set; }

        [DisplayName("PO No")]
        public string PONo { get; set; }
    }
}
