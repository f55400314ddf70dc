/*
 * Holds one sub loan's exports receivable figures, shown under the CSA-34 to CSA-42 labels. Values
 * are stored as given, and the class calculates nothing.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientStatusExportsModel
    {
        public int Id { get; set; }

        [DisplayName("Subloan No")]
        public string SubLoanNo { get; set; }

        [DisplayName("Gross Exports Receivable (CSA-34)")]
        public decimal GrossReceivable { get; set; }

        /// <summary>
        /// Ineligibles are kept as two amounts, set-asides and invoices. The equipment, inventory,
        /// real estate and bulk models each carry a single ineligible amount instead.
        /// </summary>
        [DisplayName("Ineligible Set Asides (CSA-35)")]
        public decimal IneligibleSetAsides { get; set; }

        [DisplayName("Ineligible Invoices (CSA-36)")]
        public decimal IneligibleInvoices { get; set; }

        [DisplayName("Net Eligible Exports Receivables (CSA-37)")]
        public decimal NetEligibleAR { get; set; }

        [DisplayName("x Advance Rate (CSA-38)")]
        public decimal xAdavanceRate { get; set; }

        [DisplayName("Gross Available (CSA-39)")]
        public decimal GrossAvailable { get; set; }

        /// <summary>
        /// Only these two are nullable; the other amounts read 0 when unset.
        /// </summary>
        [DisplayName("Funds Employed (CSA-40)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees (CSA-41)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Available / (Overadvance) (CSA-42)")]
        public decimal NetAvailable { get; set; }

        

    }


   


}
