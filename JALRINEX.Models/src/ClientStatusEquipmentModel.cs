/*
 * Holds one sub loan's equipment figures, shown under the CSA-18 to CSA-25 labels. Values are
 * stored as given, and nothing is calculated from them.
 */
using System.ComponentModel;


namespace JALRINEX.Models
{
    public class ClientStatusEquipmentModel
    {
        public int Id { get; set; }

        [DisplayName("Subloan No")]
        public string SubLoanNo { get; set; }

        [DisplayName("Gross Equipment (CSA-18)")]
        public decimal GrossAmount { get; set; }

        [DisplayName("Ineligible Equipment (CSA-19)")]
        public decimal IneligibleAmount { get; set; }

        [DisplayName("Net Eligible Equipment (CSA-20)")]
        public decimal NetEligibleAmount { get; set; }
        /// <summary>
        /// From the advance rate on, every amount except NetAvailable is nullable, so these can
        /// stay empty, while the net amounts default to 0.
        /// </summary>
        [DisplayName("x Advance Rate (CSA-21)")]
        public decimal? xAdavanceRate { get; set; }
        [DisplayName("Gross Available (CSA-22)")]
        public decimal? GrossAvailable { get; set; }
        [DisplayName("Funds Employed (CSA-23)")]
        public decimal ? FundsEmployed { get; set; }
        [DisplayName("Estimated Fees (CSA-24)")]
        public decimal? EstimatedFees { get; set; }
        [DisplayName("Net Available / (Overadvance) (CSA-25)")]
        public decimal NetAvailable { get; set; }
    }
}
