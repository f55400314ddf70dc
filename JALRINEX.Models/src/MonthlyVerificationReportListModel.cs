using System.ComponentModel;

namespace JALRINEX.Models.BatchProcessing
{
    /// <summary>
    /// One client row of the month-end verification workbook (JALRINEX_SP_GetVerificationReport).
    /// The workbook formats its 13 columns by position: 1-4 text, 5-8 amounts, 9-10 percentages
    /// (column 8 over 6 and over 7), 11-12 counts and 13 the percentage of 12 over 11, so the
    /// property order is the column order.
    /// </summary>
    public class MonthlyVerificationReportListModel
    {
        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Status")]
        public string Status { get; set; }

        [DisplayName("LoanType")]
        public string LoanType { get; set; }

        [DisplayName("RecourseNonRecourse")]
        public string RecourseNonRecourse { get; set; }

        [DisplayName("GrossAR")]
        public decimal GrossAR { get; set; }

        [DisplayName("ARAgingTotal")]
        public decimal ARAgingTotal { get; set; }

        [DisplayName("Funds Employed")]
        public decimal FundsEmployed { get; set; }

        [DisplayName("Amount Verified")]
        public decimal AmountVerified { get; set; }

        [DisplayName("% Balance Verified")]
        public decimal BalanceVerified { get; set; }

        [DisplayName("% NFE Verified")]
        public decimal NFEVerified { get; set; }

        [DisplayName("InvoiceCount")]
        public int InvoiceCount { get; set; }

        [DisplayName("Verified Invoices")]
        public int VerifiedInvoices { get; set; }

        [DisplayName("% Invoices Verified")]
        public decimal InvoicesVerified { get; set; }
    }
}
