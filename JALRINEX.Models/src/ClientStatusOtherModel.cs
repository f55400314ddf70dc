/*
 * Row for the other collateral section of a client status report. Each amount is captioned with a
 * numbered CSA line: gross, ineligible, net eligible, advance rate, gross available, funds
 * employed, estimated fees and net available.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientStatusOtherModel
    {
        public int Id { get; set; }
        [DisplayName("Subloan No")]
        public string SubLoanNo { get; set; }
        [DisplayName("Gross Other (CSA-51)")]
        public decimal GrossAmount { get; set; }
        [DisplayName("Ineligible Other (CSA-52)")]
        public decimal IneligibleAmount { get; set; }
        [DisplayName("Net Eligible Other (CSA-53)")]
        public decimal NetEligibleAmount { get; set; }
        [DisplayName("x Advance Rate (CSA-54)")]
        public decimal xAdavanceRate { get; set; }
        [DisplayName("Gross Available (CSA-55)")]
        public decimal GrossAvailable { get; set; }
        [DisplayName("Funds Employed (CSA-56)")]
        public decimal FundsEmployed { get; set; }
        [DisplayName("Estimated Fees (CSA-57)")]
        public decimal EstimatedFees { get; set; }
        /// <summary>
        /// The caption names both outcomes, so this one field holds either net availability or an
        /// overadvance.
        /// </summary>
        [DisplayName("Net Available / (Overadvance) (CSA-58)")]
        public decimal NetAvailable { get; set; }
    }
}
