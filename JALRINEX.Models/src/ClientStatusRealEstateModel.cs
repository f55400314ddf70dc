/*
 * Holds one sub loan's real estate collateral figures, shown under the CSA-26 to CSA-33 labels.
 * Values are stored as given, and nothing is calculated here.
 */
using System.ComponentModel;


namespace JALRINEX.Models
{
    public class ClientStatusRealEstateModel
    {
        public int Id { get; set; }

        [DisplayName("Subloan No")]
        public string SubLoanNo { get; set; }

        [DisplayName("Gross Collateral (CSA-26)")]
        public decimal GrossAmount { get; set; }

        [DisplayName("Ineligible Collateral (CSA-27)")]
        public decimal IneligibleAmount { get; set; }

        [DisplayName("Net Eligible Collateral (CSA-28)")]
        public decimal NetEligibleAmount { get; set; }

        /// <summary>
        /// The advance rate, funds employed and estimated fees are nullable and may stay empty; the
        /// other amounts default to 0.
        /// </summary>
        [DisplayName("x Advance Rate (CSA-29)")]
        public decimal? xAdavanceRate { get; set; }

        [DisplayName("Gross Available (CSA-30)")]
        public decimal GrossAvailable { get; set; }

        [DisplayName("Funds Employed (CSA-31)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees (CSA-32)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Available / (Overadvance) (CSA-33)")]
        public decimal NetAvailable { get; set; }


    }
}
