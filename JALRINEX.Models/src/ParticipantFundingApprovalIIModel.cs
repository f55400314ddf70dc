/*
 * Holds the second approval step of a participant funding: amount funded, fund date and reference
 * number, with the funded amount checked against the requested amount.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;


namespace JALRINEX.Models
{
    public class ParticipantFundingApprovalIIModel : BaseModel, IValidatableObject
    {

        public int Id { get; set; }
        public int? ClientId { get; set; }
        [Required(ErrorMessage = "Please Enter Amount Funded")]
        public decimal? AmountFunded { get; set; }

        [Required(ErrorMessage = "Please Enter Fund Date")]
        public DateTimeOffset? FundDate { get; set; }

        [Required(ErrorMessage = "Please Enter Reference No")]
        public string ReferenceNo { get; set; }

        public decimal? RequestedAmount { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validate = new List<ValidationResult>();

            // Nullable equality: two nulls match, and one null against a value fails. Decimal
            // equality ignores scale, so 1000.00 and 1000 match.
            if (!(this.AmountFunded == this.RequestedAmount))
            {
                validate.Add(new ValidationResult("Funding Amount should be equal to Requested Amount ( Amount Approved )"));

            }
            // Compares instants, and a null FundDate gives false, so it adds nothing here. A fund
            // date of today at midnight is earlier than now and passes; the current moment or any
            // later one fails.
            if (this.FundDate >= System.DateTimeOffset.Now)
            {
                validate.Add(new ValidationResult("Fund Date should not be future date"));
            }
            return validate;
        }
    }
}
