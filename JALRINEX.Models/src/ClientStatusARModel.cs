/*
 * Carries a client's accounts-receivable availability figures, labelled CSA-1 through CSA-9, along
 * with the client name and type. Every figure is a plain stored property. None is derived in this
 * class, so whoever fills it must keep gross, ineligible, net and available amounts consistent.
 * The non-nullable values read as 0 when unset, while the nullable ones read as null.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientStatusARModel
    {
        public ClientStatusARModel()
        {
            // Creating the detail here means callers can set its fields without a null check.
            DetailIneligible = new DetailIneligibleModel();
        }

        public DetailIneligibleModel DetailIneligible { get; set; }

        public int Id { get; set; }
        [DisplayName("Gross Accounts Receivable (CSA-1)")]
        public decimal GrossReceivable { get; set; }
        [DisplayName("Ineligible Set Asides (CSA-2)")]
        public decimal? IneligibleSetAsides { get; set; }
        [DisplayName("Ineligible Invoices (CSA-3)")]
        public decimal? IneligibleInvoices { get; set; }
        [DisplayName("Net Eligible Accounts receivables (CSA-4)")]
        public decimal NetEligibleAR { get; set; }
        [DisplayName("x Advance Rate (CSA-5)")]
        public decimal? xAdavanceRate { get; set; }
        [DisplayName("Gross Available (CSA-6)")]
        public decimal? GrossAvailable { get; set; }
        [DisplayName("Funds Employed (CSA-7)")]
        public decimal? FundsEmployed { get; set; }
        [DisplayName("Estimated Fees (CSA-8)")]
        public decimal? EstimatedFees { get; set; }
        [DisplayName("Net Available / (Overadvance) (CSA-9)")]
        public decimal NetAvailable { get; set; }

        public string SelectedClientName { get; set; }

        public string ClientNameNew { get; set; }

        public string clientType { get; set; }

        public int? LoanType { get; set; }
    }
}
