/*
 * Declares two entities. The first is a per-client set of availability figures, with nullable
 * amounts for sales, collections, collateral, advances and over-advance. The second records an
 * over-advance rate, rate type and fee, tied to optional report, pricing and sub-loan setup ids.
 */
using System;


namespace JALRINEX.Models
{
    public class AvailabilityReport : BaseEntity
    {
        
        public int Id { get; set; }

        public Nullable<int> ClientId { get; set; }
        public Nullable<int> SubLoanTypeId { get; set; }
        public string SubLoanNo { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        public Nullable<DateTimeOffset> OverAdvanceDate { get; set; }
        public Nullable<decimal> Sales { get; set; }
        public Nullable<decimal> GrossCollections { get; set; }
        public Nullable<decimal> Chargebacks { get; set; }
        public Nullable<decimal> CollateralBalance { get; set; }
        public Nullable<decimal> InEligibleCollateral { get; set; }
        public Nullable<decimal> EligibleCollateral { get; set; }
        public Nullable<decimal> AdvanceRate { get; set; }
        public Nullable<decimal> MaximumFundsEmployed { get; set; }
        public Nullable<decimal> AdvancesAndFees { get; set; }
        public Nullable<decimal> NetCollections { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> OverAdvanceAmount { get; set; }
        public Nullable<decimal> OverAdvanceFee { get; set; }
        /// <summary>
        /// Apart from Id, IsMasterLoan is the only non-nullable value, so it reads false rather
        /// than null when not set.
        /// </summary>
        public bool IsMasterLoan{ get; set; }

    }

    public class AvailabilityReportCalcField : BaseEntity
    {
       public int Id {get;set;}
	
	
		public Nullable<int> ReportId {get;set;}
		public Nullable<int> PricingId {get;set;}
				public Nullable<int> SubLoanSetupId {get;set;}
		/// <summary>
		/// Date uses DateTime rather than DateTimeOffset like the other dates here, so it carries
		/// no offset.
		/// </summary>
		public Nullable<DateTime> Date { get; set; }
		
		
		public Nullable<decimal> OverAdvanceRate {get;set;}
		public Nullable<int> OverAdvanceRateType { get; set; }
		public Nullable<decimal> OverAdvanceFee {get;set;}

    }
}
