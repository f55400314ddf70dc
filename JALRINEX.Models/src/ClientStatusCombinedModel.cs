/*
 * Holds the client-wide figures shown under the CSA-51 to CSA-58 labels and, unlike the
 * per-section models, has no sub loan number. Values are stored as given, and nothing is
 * calculated here.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientStatusCombinedModel
    {
        public int Id { get; set; }

        [DisplayName("Total Gross Collateral (CSA-51)")]
        public decimal GrossCollateral { get; set; }
        [DisplayName("Ineligible Set Asides (CSA-52)")]
        public decimal IneligibleSetAsides { get; set; }
        [DisplayName("Ineligibles (CSA-53)")]
        public decimal Ineligibles { get; set; }
        [DisplayName("Total Net Collateral (CSA-54)")]
        public decimal NetCollateral { get; set; }
        [DisplayName("Total Gross Available (CSA-55)")]
        public decimal GrossAvailable { get; set; }
        /// <summary>
        /// Only FundsEmployed is nullable here; every other amount reads 0 when unset.
        /// </summary>
        [DisplayName("Funds Employed (CSA-56)")]
        public decimal? FundsEmployed { get; set; }
        [DisplayName("Estimated Fees (CSA-56)")]
        public decimal EstimatedFees { get; set; }
        [DisplayName("Total Net Available / (Overadvance) (CSA-58)")]
        public decimal NetAvailable { get; set; }
    }
}
