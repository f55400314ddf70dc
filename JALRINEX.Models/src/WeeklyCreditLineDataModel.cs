using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// One client row of the weekly credit line workbook (JALRINEX_SP_GetCreditLineData). The
    /// workbook formats its columns by position: column A is text, B to H are amounts, and I is
    /// overwritten with the availability formula MIN(B, C) - D. So the property order is the
    /// column order: credit line limit (B), maximum funds employed (C: eligible collateral x
    /// advance rate), funds employed (D).
    /// </summary>
    public class WeeklyCreditLineDataModel
    {
        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Credit Line Limit")]
        public decimal CreditLineLimit { get; set; }

        [DisplayName("Maximum Funds Employed")]
        public decimal MaximumFundsEmployed { get; set; }

        [DisplayName("Funds Employed")]
        public decimal FundsEmployed { get; set; }

        [DisplayName("Ineligible Collateral")]
        public decimal InEligibleCollateral { get; set; }

        [DisplayName("Eligible Collateral")]
        public decimal EligibleCollateral { get; set; }

        [DisplayName("Sales")]
        public decimal Sales { get; set; }

        [DisplayName("Gross Collections")]
        public decimal GrossCollections { get; set; }

        [DisplayName("Availability")]
        public decimal Availability { get; set; }
    }
}
