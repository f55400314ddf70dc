/*
 * Holds one client's summary row for a verification analysis report: status, loan type, recourse
 * type, gross AR, funds employed and invoice count.
 */
namespace JALRINEX.Models
{
    public class VerificationAnalysisReportListModel
    {
		public string ClientName { get; set; }
		public string Status { get; set; }
		public string LoanType { get; set; }
		public string RecourseNonRecourse { get; set; }		
		public decimal? GrossAR { get; set; }
		public decimal? FundsEmployed { get; set; }
		public int InvoiceCount { get; set; }

	}
}
