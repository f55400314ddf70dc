/*
 * Refactoring details for one customer-client link, where Refactored is a string compared against
 * "Yes". Validate adds form-level errors only when that value is exactly "Yes": it requires a
 * refactored credit code other than 0 and a client limit. The constructor creates the Surcharge
 * submodel so it can be bound without a null check. This Validate does not look at Surcharge.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class CustomerClientCreditInsuranceModel : BaseModel, IValidatableObject
    {
		public CustomerClientCreditInsuranceModel()
		{
			Surcharge = new CustomerClientSurchargeModel();
		}
        public int Id { get; set; }
        public int CustomerClientId { get; set; }

        [DisplayName("Refactored (NC-16)")]
        public string Refactored { get; set; }

        [DisplayName("Refactored Customer Number(CR-17)")]
        public string RefactoredCustomerNo { get; set; }

        [DisplayName("Refactor Approved Limit (NC-18)")]
        public decimal? ApprovedLimit { get; set; }

        [DisplayName("Refactor Amount Client Limit (CR-19)")]
        public decimal? RefactorClientLimit { get; set; }

		[DisplayName("Refactored Credit Code (CR-46)")]
        public int RefactoredCreditCode { get; set; }

		[DisplayName("Refactored Credit Code)")]
		public int RefactoredClientCustomerCreditCode { get; set; }

        public CustomerClientSurchargeModel Surcharge { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

			// The comparison is exact and case-sensitive, so "yes", "No" or null skip both checks.
			// For example, Refactored "Yes" with code 0 and no limit yields two errors.
			if (Refactored == "Yes" && RefactoredClientCustomerCreditCode == 0)
			{
				results.Add(new ValidationResult("Please Select Refactored Credit Code"));
			}

            if (Refactored == "Yes")
            {
                // Only a missing value fails; a limit of 0 passes, and ApprovedLimit is not
                // checked at all.
                if (RefactorClientLimit == null)
                {
                    results.Add(new ValidationResult("Please Enter Refactor Amount Client Limit"));
                }
            }

            return results;
        }
    }
}
