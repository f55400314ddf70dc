/*
 * Holds one sub loan's figures for a collateral section, shown under the CSA-43 to CSA-50 labels.
 * The class only stores values that arrive already worked out.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientStatusARBulkModel
    {
        public int Id { get; set; }

        [DisplayName("Subloan No")]
        public string SubLoanNo { get; set; }

        [DisplayName("Gross Other (CSA-43)")]
        public decimal GrossAmount { get; set; }

        [DisplayName("Ineligible Other (CSA-44)")]
        public decimal IneligibleAmount { get; set; }

        [DisplayName("Net Eligible Other (CSA-45)")]
        public decimal NetEligibleAmount { get; set; }

        [DisplayName("x Advance Rate (CSA-46)")]
        public decimal xAdavanceRate { get; set; }

        [DisplayName("Gross Available (CSA-47)")]
        public decimal GrossAvailable { get; set; }

        /// <summary>
        /// Funds employed and estimated fees are nullable, so a missing figure stays null, while
        /// the other amounts default to 0 when unset.
        /// </summary>
        [DisplayName("Funds Employed (CSA-48)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees (CSA-49)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Available / (Overadvance) (CSA-50)")]
        public decimal NetAvailable { get; set; }
    }
}
