/*
 * Holds eligibility limits for a sub loan. Some limits are receivable-style (concentration, days
 * ineligible, cross age, dilution), and others are inventory-style flags with a
 * days-old-or-obsolete count. No field carries a Required attribute. Instead, Validate picks which
 * fields are mandatory from SubLoanType, where 1 and 2 each have their own rule set and any other
 * value has none. EligiblityFor and EligiblityForId are plain ints that no rule here checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class EligibilityCriteriaModel : BaseModel, IValidatableObject
    {
        public int Id { get; set; }

        public int SubLoanType { get; set; }

        public int EligiblityFor { get; set; }

        public int EligiblityForId { get; set; }

        [DisplayName("Concentration Limit(EC-1)")]
        public int? ConcentrationLimit { get; set; }

        [DisplayName("Days InEligible(EC-2)")]
        public int? DaysInEligible { get; set; }

        [DisplayName("Days InEligible Type")]
        public string DaysInEligibleType { get; set; }

        [DisplayName("CrossAge %(EC-3)")]
        public int? CrossAge { get; set; }

        [DisplayName("Dilution(EC-4)")]
        public int? Dilution { get; set; }

        [DisplayName("Raw Materials/Piece Goods")]
        public bool RawMaterials { get; set; }

        [DisplayName("Work in Progress (WIP)")]
        public bool WorkinProgress { get; set; }

        [DisplayName("Days Old or Obsolete")]
        public int? DaysOldObsolete { get; set; }

        [DisplayName("In Transit")]
        public bool InTransit { get; set; }

        /// <summary>
        /// Each check is a separate if statement, so every missing field is reported at once. For
        /// example, SubLoanType 1 with only ConcentrationLimit filled returns four results.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            // These results name their property, so each message attaches to its own field rather
            // than to the model as a whole.
            if(this.SubLoanType == 1)
            {
                if(!ConcentrationLimit.HasValue)
                {
                    results.Add(new ValidationResult("Please Enter Concentration Limit",new[]{"ConcentrationLimit"}));
                }
                if (!DaysInEligible.HasValue)
                {
                    results.Add(new ValidationResult("Please Enter Days InEligible", new[] { "DaysInEligible" }));
                }
                // Only null is rejected for the type; an empty string passes.
                if (DaysInEligibleType == null)
                {
                    results.Add(new ValidationResult("Please Select Days InEligible Type",new[] { "DaysInEligibleType" }));
                }
                if (!CrossAge.HasValue)
                {
                    results.Add(new ValidationResult("Please Enter Cross Age Percentage",new[] { "CrossAge" }));
                }
                if (!Dilution.HasValue)
                {
                    results.Add(new ValidationResult("Please Enter Dilution",new[] { "Dilution" }));
                }
            }

            // For SubLoanType 2 the message carries no member name, so it attaches to the model
            // and not to the DaysOldObsolete field.
            if (SubLoanType == 2)
            {
                if (!DaysOldObsolete.HasValue)
                {
                    results.Add(new ValidationResult("Please Enter Days Old or Obsolete"));
                }
            }

            return results;
        }
    }
}
