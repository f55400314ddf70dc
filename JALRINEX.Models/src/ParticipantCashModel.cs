/*
 * Holds a participant cash payment: type, amount, check number and supporting documents.
 * Attributes require the type, amount and documents, and Validate adds one conditional rule for
 * the check number.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel;


namespace JALRINEX.Models
{
    public class ParticipantCashModel : BaseModel, IValidatableObject
    {

        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MaintenanceId { get; set; }

        [Required(ErrorMessage = "Please Select Payment Type")]
        [DisplayName("Payment Type (PM-12)")]
        public int PaymentTypeId { get; set; }

        [DisplayName("Check No (PM-12a)")]
        public string CheckNo { get; set; }

        [Required(ErrorMessage = "Please Enter Payment Amount")]
        [DisplayName("Payment Amount")]
        public decimal? PaymentAmount { get; set; }

        [Required(ErrorMessage = "Please Upload Supporting Documents")]
        [DisplayName("Supporting Documents")]
        public string SupportingDocuments { get; set; }

        public IEnumerable<DocumentGridModel> DocumentList { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validate = new List<ValidationResult>();

            // When PaymentTypeId is 3, an empty or whitespace-only CheckNo adds an error. The
            // error carries no member name, so it is tied to the model as a whole rather than to
            // the CheckNo field.
            if (this.PaymentTypeId == 3 && string.IsNullOrWhiteSpace(CheckNo))
            {
                validate.Add(new ValidationResult("Please Enter Check No"));
            }          
            
            return validate;
        }

    }
}
