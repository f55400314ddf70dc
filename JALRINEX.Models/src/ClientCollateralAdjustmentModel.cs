/*
 * Holds a client collateral adjustment from beginning to net collateral. Every amount setter
 * rounds to two decimals, and each nullable setter turns a null into 0. After any assignment, the
 * nullable fields therefore hold a number rather than null. Validate needs exactly one adjustment
 * direction. It rejects both amounts zero, both never set, or both positive.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientCollateralAdjustmentModel : BaseModel, IValidatableObject
    {
        private decimal _BiginningCollateralAmt;
        private decimal? _AdjustmentPlusAmt;
        private decimal? _AdjustmentMinusAmt;
        private decimal _EndingCollateralAmt;
        private decimal? _InEligibleAmt;
        private decimal _NetCollateralAmt;

        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MaintenanceId { get; set; }

        [DisplayName("Beginning Collateral(CM-27)")]
        public decimal BiginningCollateralAmt
        {
            get { return _BiginningCollateralAmt; }
            // Math.Round without a mode uses banker's rounding. For example, 10.125 becomes 10.12
            // and 10.135 becomes 10.14.
            set { _BiginningCollateralAmt = Math.Round(value, 2); }
        }

        [DisplayName("(Adjustment(+) CM-28)")]
        public decimal? AdjustmentPlusAmt
        {
            get { return _AdjustmentPlusAmt; }
            // Assigning null stores 0, so the getter returns null only when the property was never
            // set.
            set { _AdjustmentPlusAmt = Math.Round(value.GetValueOrDefault(), 2); }
        }

        [DisplayName("(Adjustment(-) CM-29)")]
        public decimal? AdjustmentMinusAmt
        {
            get { return _AdjustmentMinusAmt; }
            set { _AdjustmentMinusAmt = Math.Round(value.GetValueOrDefault(), 2); }
        }

        [DisplayName("Ending Collateral (CM-30)")]
        public decimal EndingCollateralAmt
        {
            get { return _EndingCollateralAmt; }
            set { _EndingCollateralAmt = Math.Round(value, 2); }
        }

        [DisplayName("InEligible (CM-31)"), Required(ErrorMessage = "Please Enter InEligible Amount")]
        public decimal? InEligibleAmt
        {
            get { return _InEligibleAmt; }
            set { _InEligibleAmt = Math.Round(value.GetValueOrDefault(), 2); }
        }

        [DisplayName("Net Collateral (CM-32)")]
        public decimal NetCollateralAmt
        {
            get { return _NetCollateralAmt; }
            set { _NetCollateralAmt = Math.Round(value, 2); }
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();

            // The null test can only hold if neither setter ran. Some mixed cases pass: Plus=100
            // with Minus=0 passes, Plus=0 with Minus=null passes, and Plus=100 with Minus=50
            // fails. Two negative values also pass this check.
            if ((AdjustmentPlusAmt == 0 && AdjustmentMinusAmt == 0) || (AdjustmentPlusAmt == null && AdjustmentMinusAmt == null) || (AdjustmentPlusAmt > 0 && AdjustmentMinusAmt > 0))
            {
                // No member names are given, so this error is model-level rather than attached to
                // a field.
                results.Add(new ValidationResult("Please Enter Either Adjustment(+) Amount or Adjustment(-) Amount"));
            }

            return results;
        }
    }
}
