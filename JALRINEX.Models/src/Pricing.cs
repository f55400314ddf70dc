/*
 * Holds one client's pricing terms and two report row shapes. Pricing carries interest,
 * FactCommission, collateral management, invoice, over-advance, collection, annual and
 * default-rate settings, with an effective date and a link to the client; many amounts sit beside
 * an int type code. MonthlyDebtorReviewModel and ZALVOLORDebtorReportModel do not derive from
 * BaseEntity and hold customer and client balances, concentration, dilution, DSO and day-bucket
 * figures.
 */
using System;

namespace JALRINEX.Models
{
    public class Pricing : BaseEntity
    {

        public int Id { get; set; }
        /// <summary>
        /// ClientId is non-nullable and pairs with the ClientDetail reference at the end; nothing
        /// here keeps the two in step.
        /// </summary>
        public int ClientId { get; set; }
        public Nullable<decimal> InterestRate { get; set; }
        /// <summary>
        /// The ...Type fields are plain int codes with no enum attached, so any int is accepted and
        /// this class gives no meaning to any value.
        /// </summary>
        public Nullable<int> InterestRateType { get; set; }
        public Nullable<decimal> MinimumInterestRate { get; set; }
        public Nullable<decimal> MinimumInterestFee { get; set; }
        public Nullable<int> MinimumInterestFeeType { get; set; }
        public Nullable<decimal> FactCommissionRate { get; set; }
        /// <summary>
        /// The suffixes 1 to 4 pair each FactCommissionRateN with FactCommissionMinRangeN and
        /// FactCommissionMaxRangeN by name; nothing checks that a min is below its max or that
        /// ranges do not overlap.
        /// </summary>
        public Nullable<decimal> FactCommissionRate1 { get; set; }
        public Nullable<decimal> FactCommissionRate2 { get; set; }
        public Nullable<decimal> FactCommissionRate3 { get; set; }
        public Nullable<decimal> FactCommissionRate4 { get; set; }
        public Nullable<decimal> FactCommissionMinRange1 { get; set; }
        public Nullable<decimal> FactCommissionMinRange2 { get; set; }
        public Nullable<decimal> FactCommissionMinRange3 { get; set; }
        public Nullable<decimal> FactCommissionMinRange4 { get; set; }
        public Nullable<decimal> FactCommissionMaxRange1 { get; set; }
        public Nullable<decimal> FactCommissionMaxRange2 { get; set; }
        public Nullable<decimal> FactCommissionMaxRange3 { get; set; }
        public Nullable<decimal> FactCommissionMaxRange4 { get; set; }
        public Nullable<decimal> MinFactCommissionFee { get; set; }
        public Nullable<int> MinFactCommissionFeeType { get; set; }
        public Nullable<decimal> MinFactCommissionCreditRate { get; set; }
        public Nullable<int> MinFactCommissionCreditDuration { get; set; }
        public Nullable<decimal> CollateralMngmtFee { get; set; }
        public Nullable<decimal> CollateralMngmtFeeSales { get; set; }
        public Nullable<decimal> MinCollateralMngmtFee { get; set; }
        public Nullable<int> MinCollateralMngmtFeeType { get; set; }
        public Nullable<decimal> MinInvoiceFee { get; set; }
        public Nullable<decimal> AvgInvSurCharge { get; set; }
        public Nullable<decimal> AvgInvAmount { get; set; }
        public Nullable<decimal> OverAdvanceRate { get; set; }
        public Nullable<int> OverAdvanceRateType { get; set; }
        public Nullable<decimal> OverAdvanceFee { get; set; }
        public Nullable<int> OverAdvanceFeeType { get; set; }
        public Nullable<int> CollectionDays { get; set; }
        public Nullable<int> CollectionDaysType { get; set; }
        public Nullable<decimal> CollectedFundsRate { get; set; }
        public Nullable<int> CollectedFundsRateType { get; set; }
        public Nullable<int> InterestCalcDays { get; set; }
        public Nullable<decimal> AnnualFee { get; set; }
        public Nullable<decimal> AnnualFeeCreditLimit { get; set; }
        public Nullable<decimal> DefaultRate { get; set; }
        /// <summary>
        /// IsDefaultRate is a plain bool kept apart from the nullable DefaultRate, so a rate can be
        /// stored while the flag is false, and the reverse.
        /// </summary>
        public bool IsDefaultRate { get; set; }
        public Nullable<System.DateTimeOffset> EffectiveDate { get; set; }
    
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// AccrualFees is a plain bool, so an unset value reads as false.
        /// </summary>
        public bool AccrualFees { get; set; }

        public virtual ClientDetail ClientDetail { get; set; }
    }

    public class MonthlyDebtorReviewModel
    {
        public string CustomerName { get; set; }
        /// <summary>
        /// TotalAR_Balance_Customer is a string while the client balances beside it are decimal?,
        /// so summing it needs parsing first.
        /// </summary>
        public string TotalAR_Balance_Customer { get; set; }
        public string ClientName { get; set; }
        public decimal? Client_Customer_AR_Balance { get; set; }
        public decimal? Client_TotalAR_Balance { get; set; }
        public decimal? Concentration { get; set; }
        public decimal? Dilution3Months { get; set; }
        public decimal? Dilution6Months { get; set; }
        public decimal? Dilution9Months { get; set; }
        public decimal? Dilution12Months { get; set; }
        public decimal? DSO3Months { get; set; }
        public decimal? DSO6Months { get; set; }
        public decimal? DSO9Months { get; set; }
        public decimal? DSO12Months { get; set; }
        /// <summary>
        /// Review dates are strings; sorting them compares text, not dates, unless their format
        /// happens to sort the same way.
        /// </summary>
        public string ReviewDate { get; set; }
        public string NextReviewDate { get; set; }
    }

    public class ZALVOLORDebtorReportModel
    {
        public string MasterCustomerName { get; set; }
        public string ClientName { get; set; }
        public decimal? RefactoredLimit { get; set; }
        public decimal? CreditInsuranceLimit { get; set; }
        public decimal? InternalCreditLimit { get; set; }
        public decimal? TotalAR { get; set; }
        public decimal? ClientTotalAR { get; set; }
        /// <summary>
        /// Each day bucket is its own nullable value; nothing here ties their sum to TotalAR, and
        /// one null bucket makes any lifted sum null.
        /// </summary>
        public decimal? Current { get; set; }
        public decimal? Days1_30 { get; set; }
        public decimal? Days31_60 { get; set; }
        public decimal? Days61_90 { get; set; }
        public decimal? Days91_120 { get; set; }
        public decimal? DaysAbove120 { get; set; }
        public decimal? Credits { get; set; }
    }
}
