/*
 * Holds a client's pricing terms: interest, factoring commission (one flat rate or up to four
 * tiers), collateral management, invoice surcharge, over-advance, collection, annual and default
 * fees, and an effective date. Attribute rules check single fields. Validate adds the rules that
 * span several fields or depend on whether the record is new (PricingId 0) or already saved
 * (PricingId above 0). For a saved record, EffectiveDateOldValue must carry the stored date so
 * that Validate can tell whether the date was changed. The constructor turns AccrualFees on, so
 * any path that never sets it keeps fees accruing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientPricingModel:BaseModel,IValidatableObject
    {
        public ClientPricingModel()
        {
            AccrualFees = true;
        }

        public int PricingId { get; set; }

        public int ClientId { get; set; }

        [Required(ErrorMessage ="Please Enter Interest Rate.")]
        [DisplayName("Interest Rate (F-1)")]
        public decimal? InterestRate { get; set; }

        public int InterestRateType { get; set; }

        [Required(ErrorMessage = "Please Enter Minimum Interest Rate.")]
        [DisplayName("Minimum Interest Rate (F-2)")]
        public decimal? MinimumInterestRate { get; set; }

        [Required(ErrorMessage = "Please Enter Minimum Interest Fee.")]
        [DisplayName("Minimum Interest Fee (F-3)")]
        public decimal? MinimumInterestFee { get; set; }

        /// <summary>
        /// Required on a non-nullable int never sees null, so a value of 0 satisfies it; the same
        /// holds for the other Required int type fields below.
        /// </summary>
        [Required(ErrorMessage = "Please Select Minimum Interest Fee Type")]
        public int MinimumInterestFeeType { get; set; }

        /// <summary>
        /// FactCommissionRate is the flat rate. Each tier n from 1 to 4 uses FactCommissionRate n
        /// with FactCommissionMinRange n and FactCommissionMaxRange n.
        /// </summary>
        [DisplayName("Factoring Commission Rate (F-4)")]
        public decimal? FactCommissionRate { get; set; }

        [DisplayName("(F-16a)")]
        public decimal? FactCommissionRate1 { get; set; }

        [DisplayName("(F-16d)")]
        public decimal? FactCommissionRate2 { get; set; }

        [DisplayName("(F-16g)")]
        public decimal? FactCommissionRate3 { get; set; }

        [DisplayName("(F-16j)")]
        public decimal? FactCommissionRate4 { get; set; }

        [DisplayName("(F-16b)")]
        public decimal? FactCommissionMinRange1 { get; set; }

        [DisplayName("(F-16e)")]
        public decimal? FactCommissionMinRange2 { get; set; }

        [DisplayName("(F-16h)")]
        public decimal? FactCommissionMinRange3 { get; set; }

        [DisplayName("(F-16k)")]
        public decimal? FactCommissionMinRange4 { get; set; }

        [DisplayName("(F-16c)")]
        public decimal? FactCommissionMaxRange1 { get; set; }

        [DisplayName("(F-16f)")]
        public decimal? FactCommissionMaxRange2 { get; set; }

        [DisplayName("(F-16i)")]
        public decimal? FactCommissionMaxRange3 { get; set; }

        [DisplayName("(F-16l)")]
        public decimal? FactCommissionMaxRange4 { get; set; }

        [Required(ErrorMessage = "Please Enter Minimum Factoring Commission Fee.")]
        [DisplayName("Min. Factoring Commission Fee (F-5)")]
        public decimal? MinFactCommissionFee { get; set; }

        public int? MinFactCommissionFeeType { get; set; }

        [DisplayName("(F-5a)")]
        public decimal? MinFactCommissionCreditRate { get; set; }

        [DisplayName("of the Credit Limit(F-5b)")]
        [Range(0,Int32.MaxValue,ErrorMessage ="Please Enter Valid Integer For Month ")]
        public int? MinFactCommissionCreditDuration { get; set; }

        [Required(ErrorMessage ="Please Enter Collateral Mngmt.Fee.")]
        [DisplayName("Collateral Mngmt.Fee (F-6)")]
        public decimal? CollateralMngmtFee { get; set; }

        [Required(ErrorMessage ="Please Enter Collateral Mngmt.Fee % (F-6a).")]
        [DisplayName("Collateral Mngmt.Fee % (F-6a)")]
        public decimal? CollateralMngmtFeeSales { get; set; }

        [Required(ErrorMessage ="Please Enter Minimum Collateral Mngmt Fee")]
        [DisplayName("Min.Collateral Mngmt.Fee (F-7)")]
        public decimal? MinCollateralMngmtFee { get; set; }

        [Required(ErrorMessage = "Please Enter Minimum Collateral Mngmt Fee Type")]
        public int MinCollateralMngmtFeeType { get; set; }

        [Required(ErrorMessage ="Please Enter Average Invoice Surcharge")]
        [DisplayName("Average Invoice Surcharge (F-9)")]
        public decimal? AvgInvSurCharge { get; set; }

        [Required(ErrorMessage="Please Enter Average Invoice Amount")]
        [DisplayName("Average Invoice Amount (F-10)")]
        public decimal? AvgInvAmount { get; set; }

        [DisplayName("Over Advance Rate (F-11)")]
        public decimal? OverAdvanceRate { get; set; }

        public int? OverAdvanceRateType { get; set; }

        [DisplayName("Over Advance Fee (F-12)")]
        public decimal? OverAdvanceFee { get; set; }

        public int? OverAdvanceFeeType { get; set; }

        [Required(ErrorMessage ="Please Enter Collection Days")]
        [DisplayName("Collection Days (F-13)")]
        public int? CollectionDays { get; set; }

        [Required(ErrorMessage = "Please Select Collection Days Type")]
        public int CollectionDaysType { get; set; }

        [Required(ErrorMessage ="Please Enter Collected Funds Rate")]
        [DisplayName("Collection Funds Rate (F-14)")]
        public decimal? CollectedFundsRate { get; set; }

        [Required(ErrorMessage = "Please Select Collected Funds Rate Type")]
        public int CollectedFundsRateType { get; set; }

        [Required(ErrorMessage = "Please Select Interest Calc Days")]
        [DisplayName("Interest Calc.Days (F-15)")]
        public int InterestCalcDays { get; set; }

        [DisplayName("Annual Fee (F-17)")]
        public decimal? AnnualFee { get; set; }

        [DisplayName("(F-17a)")]
        public decimal? AnnualFeeCreditLimit { get; set; }

        [DisplayName("Default Rate (F-19)")]
        public decimal? DefaultRate { get; set; }

        [DisplayName("(F-19)a")]
        public bool IsDefaultRate { get; set; }

        [Required(ErrorMessage = "Please Enter Effective Date")]
        [DisplayName("Effective Date (F-18)")]
        public DateTimeOffset? EffectiveDate { get; set; }
        
        public bool IsFinal { get; set; }

        [DisplayName("Accrual Fees")]
        public bool AccrualFees { get; set; }

        /// <summary>
        /// Stores the effective date as it was loaded; Validate compares it with EffectiveDate to
        /// detect an edit.
        /// </summary>
        public DateTimeOffset? EffectiveDateOldValue { get; set; }
       
        /// <summary>
        /// Gathers every failing cross-field rule into one list instead of stopping at the first,
        /// and returns an empty list when all of them pass. It reads EffectiveDate.Value, so
        /// EffectiveDate must hold a value before this runs. None of the results name a member, so
        /// they attach to the object as a whole and not to a field.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            // For a new record the date part of EffectiveDate is compared with today's local date:
            // a date one day back fails, while today or any later day passes.
            if (this.EffectiveDate.Value.Date < DateTime.Now.Date && this.PricingId == 0)
            {
                results.Add(new ValidationResult("Effective Date Should Be Current or Future Date."));                
            }

            // Saved records skip the future-date rule above and may keep a past effective date, as
            // long as it is left unchanged.
            if(this.PricingId > 0)
            {
                // Nullable DateTimeOffset equality compares instants, so the same moment expressed
                // with a different offset counts as unchanged. An edit that moves the date to a
                // later day of the current month passes, while moving it into next month fails.
                if (this.EffectiveDate != this.EffectiveDateOldValue)
                {
                    // Compares both month and year against today.
                    if (this.EffectiveDate.Value.Month != DateTime.Now.Month || this.EffectiveDate.Value.Year != DateTime.Now.Year)
                    {                     
                       results.Add(new ValidationResult("Effective Date Can Be Updated Only In Current Month"));
                    }
                }
            }

            // The error is added only when all thirteen commission values are null: the flat rate
            // and the four rates, minimums and maximums of the tiers. Any single value, even a
            // lone tier bound, satisfies the rule.
            if (!this.FactCommissionRate.HasValue)
            {
                if (!this.FactCommissionRate1.HasValue)
                {
                    if (!this.FactCommissionRate2.HasValue)
                    {
                        if (!this.FactCommissionRate3.HasValue)
                        {
                            if (!this.FactCommissionRate4.HasValue)
                            {
                                if (!this.FactCommissionMaxRange1.HasValue)
                                {
                                    if (!this.FactCommissionMaxRange2.HasValue)
                                    {
                                        if (!this.FactCommissionMaxRange3.HasValue)
                                        {
                                            if (!this.FactCommissionMaxRange4.HasValue)
                                            {
                                                if (!this.FactCommissionMinRange1.HasValue)
                                                {
                                                    if (!this.FactCommissionMinRange2.HasValue)
                                                    {
                                                        if (!this.FactCommissionMinRange3.HasValue)
                                                        {
                                                            if(!this.FactCommissionMinRange4.HasValue)
                                                            {
                                                                results.Add(new ValidationResult("Enter either Factoring Comission Rate or Tiered Factoring Comission."));
                                                            }
                                                            
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // At least one of the two over-advance values must be set; setting both also passes.
            if (!this.OverAdvanceFee.HasValue)
            {
                if (!this.OverAdvanceRate.HasValue)
                {
                    results.Add(new ValidationResult("Enter either Over Advance Rate or Over Advance Fee"));
                }
            }

            // Same either-or rule for the annual fee: a credit-limit figure alone is enough.
            if (!this.AnnualFee.HasValue)
            {
                if (!this.AnnualFeeCreditLimit.HasValue)
                {
                    results.Add(new ValidationResult("Enter either Annual Fee or Annual Fee Credit Limit"));
                }
            }
            return results;
        }

    }
}
