/*
 * Refactor, surcharge and credit-insurance settings for a new customer, held as booleans and
 * amounts. The constructor sets the defaults: refactored on, customer type 1, statements and aging
 * transmission on, surcharge and credit insured off. Validate adds conditional checks that
 * attributes cannot express. When refactored is on, line type and customer type must be nonzero.
 * When credit insured is on, a limit is required. A positive insurance limit needs an expiration
 * date. When surcharge is on, a nonzero fee is required. Each failing rule adds its own form-level
 * message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class CustomerCreditInsuranceModel : BaseModel, IValidatableObject
    {
        /// <summary>
        /// With these defaults, a fresh model passes the customer type check (1), but fails the
        /// line type check (0) until one is chosen.
        /// </summary>
        public CustomerCreditInsuranceModel() {
            Refactored = true;
            Surcharge = false;
            CustomerType = 1;
            CreditInsured = false;
            Statements = true;
            AgingTransmission = true;
        }
        public int Id { get; set; }
        public int CustomerId { get; set; }

        [DisplayName("Refactored (NC-16)")]
        public bool Refactored { get; set; }

        [DisplayName("Refactor CustomerNo (NC-17)")]
        public string RefactoredCustomerNo { get; set; }

        [DisplayName("Refactor Approved Limit (NC-18)")]
        public decimal? ApprovedLimit { get; set; }

        /// <summary>
        /// An int always has a value, so the zero check in Validate reports an unchosen line type;
        /// the same holds for CustomerType.
        /// </summary>
        [Required(ErrorMessage = "Please enter the Refactor Line Type")]
        [DisplayName("Refactor Line Type(NC-19)")]
        public int LineType { get; set; }

        [Required(ErrorMessage = "Please enter the Refactor Customer Type")]
        [DisplayName("Refactor Customer Type(NC-28)")]
        public int CustomerType { get; set; }

        [DisplayName("Surcharge Fee (NC-25)")]
        public decimal? SurchargeFee { get; set; }

        [Required(ErrorMessage = "Please choose the Surcharge.")]
        [DisplayName("Surcharge(NC-26)")]
        public bool Surcharge { get; set; }

        [DisplayName("Credit Insured(NC-20)")]
        public bool CreditInsured { get; set; }

        [DisplayName("Credit Insurance Limit(NC-21)")]
        public decimal? CreditInsuranceLimit { get; set; }

        [DisplayName("Expiration Date(ECI-7)")]
        public DateTimeOffset? ExpirationDate { get; set; }

        [DisplayName("Internal Credit Limit(NC-22)")]
        public decimal? InternalCreditLimit { get; set; }

        [DisplayName("Credit Rating (NC-23)")]
        public string CreditRating { get; set; }

        [DisplayName("Notes (NC-24)")]
        public string Notes { get; set; }

        [DisplayName("Statements (NC-29)")]
        public bool Statements { get; set; }

        [DisplayName("Non - Note Aging Transmission")]
        public bool AgingTransmission { get; set; }
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            if (Refactored && LineType == 0) {
                results.Add(new ValidationResult("Please enter the Refactor Line Type."));
            }

            if (Refactored && CustomerType == 0) {
                results.Add(new ValidationResult("Please enter the Refactor Customer Type."));
            }

            if (CreditInsured) {
                // Only null fails; a limit of 0 is accepted here.
                if (CreditInsuranceLimit == null) {
                    results.Add(new ValidationResult("Please enter the Credit Insurance Limit."));
                }
            }

            // A lifted comparison: a null limit compares as false and skips the check. The check
            // runs whether or not CreditInsured is set. For example, a limit of 5000 with no
            // ExpirationDate gives an error.
            if (CreditInsuranceLimit > 0) {
                if (ExpirationDate == null) {
                    results.Add(new ValidationResult("Please enter the Expiration Date."));
                }
            }

            if (Surcharge)
            {
                // Either null or exactly 0 fails; a negative fee passes.
                if (SurchargeFee == 0 || SurchargeFee == null)
                {
                    results.Add(new ValidationResult("Please enter the Surcharge Fee."));
                }
            }
            return results;
        }
    }
}
