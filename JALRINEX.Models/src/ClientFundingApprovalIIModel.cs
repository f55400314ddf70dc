/*
 * Captures the second funding approval step and checks it against the requested amount and the
 * current time.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class ClientFundingApprovalIIModel : BaseModel, IValidatableObject
    {
        public int Id { get; set; }
        public int? ClientId { get; set; }

        [Required(ErrorMessage = "Please Enter Amount Funded")]
        public decimal? AmountFunded { get; set; }

        [Required(ErrorMessage = "Please Enter Fund Date")]
        public DateTimeOffset? FundDate { get; set; }

        [Required(ErrorMessage = "Please Enter Reference No")]
        public string ReferenceNo { get; set; }
        public decimal? RequestedAmount { get;  set; }

        /// <summary>
        /// Adds up to two errors to one list, so both messages can come back together.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> lstValidationResult = new List<ValidationResult>();

            // Lifted comparison: if both are null they count as equal and no error is added. If
            // one is null, for example AmountFunded 500 and RequestedAmount null, they differ and
            // the error is added.
            if (AmountFunded != RequestedAmount)
            {
                lstValidationResult.Add(new ValidationResult("Funding Amount should be equal to Requested Amount"));
            }
            // A null FundDate compares as false and adds no error. A date equal to the current
            // instant is still rejected.
            if (FundDate >= DateTimeOffset.Now)
            {
                lstValidationResult.Add(new ValidationResult("Fund Date should not be future date"));
            }
            return lstValidationResult;
        }
    }
}
