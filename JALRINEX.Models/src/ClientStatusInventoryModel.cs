/*
 * Holds one sub loan's inventory figures, shown under the CSA-10 to CSA-17 labels. Values are
 * stored as given, and nothing is calculated here.
 */
using System.ComponentModel;


namespace JALRINEX.Models
{
    public class ClientStatusInventoryModel
    {
        public int Id { get; set; }

        [DisplayName("Subloan No")]
        public string SubLoanNo { get; set; }

        /// <summary>
        /// Gross and ineligible inventory are nullable here, so they can stay empty, while net
        /// eligible amount, rate and gross available default to 0.
        /// </summary>
        [DisplayName("Gross Inventory (CSA-10)")]
        public decimal? GrossAmount { get; set; }

        [DisplayName("Ineligible Inventory (CSA-11)")]
        public decimal? IneligibleAmount { get; set; }

        [DisplayName("Net Eligible Inventory (CSA-12)")]
        public decimal NetEligibleAmount { get; set; }

        [DisplayName("x Advance Rate (CSA-13)")]
        public decimal xAdavanceRate { get; set; }

        [DisplayName("Gross Available (CSA-14)")]
        public decimal GrossAvailable { get; set; }

        [DisplayName("Funds Employed (CSA-15)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees (CSA-16)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Available / (Overadvance) (CSA-17)")]
        public decimal NetAvailable { get; set; }

        
    }
}
