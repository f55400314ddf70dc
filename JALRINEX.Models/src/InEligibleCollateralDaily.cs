/*
 * One dated row of ineligible amount, set-aside and collateral figures for a client and a sub-loan
 * setup.
 */
using System;

namespace JALRINEX.Models
{
   public class InEligibleCollateralDaily:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        /// <summary>
        /// The three amounts are stored separately, and none of them is worked out from the others
        /// here.
        /// </summary>
        public Nullable<decimal> InEligibleAmount { get; set; }
        public Nullable<decimal> InEligibleSetAside { get; set; }
        public Nullable<decimal> InEligibleCollateral { get; set; }
        public Nullable<DateTimeOffset> InEligibleCollateralDate { get; set; }
        
    }
}
