/*
 * One client row of the verification report, with gross AR, aging total, funds employed, amount
 * verified and invoice counts. The percentage fields are shown as given and are not computed here.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class VerificationReportListModel
    {
		/// <summary>
		/// StatusId, AccountExeId and AsOfDate carry no display name.
		/// </summary>
		public int StatusId { get; set; }
		public int AccountExeId { get; set; }
		public DateTimeOffset? AsOfDate { get; set; }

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

		/// <summary>
		/// Formats InvoiceCount with "N0", which adds group separators and no decimals in the
		/// current culture, so 12345 shows as "12,345" under en-US.
		/// </summary>
		public string FormattedInvoiceCount
		{
			get
			{
				return InvoiceCount.ToString("N0");
			}
		}

		[DisplayName("Verified Invoices")]
		public int VerifiedInvoices { get; set; }

		[DisplayName("% Invoices Verified")]
		public decimal InvoicesVerified { get; set; }
    }
}
