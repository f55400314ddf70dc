/*
 * Holds an order's entered values and validates them with the same date rules as the client-order
 * detail: attributes handle selection and format, then Validate checks ship and cancel dates
 * against today. Client and customer must both be selected here. The fields in the "Invisible
 * Detail" region carry values without any checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OrderDetailModel : BaseModel, IValidatableObject
    {
        public int Id { get; set; }

        /// <summary>
        /// Range(1, Int32.MaxValue) makes 0, the int default when nothing is picked, fail with the
        /// select message; CustomerId follows the same rule.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Client")]
        public int ClientId { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Customer")]
        public int CustomerId { get; set; }

        #region Invisible Detail
        public int OrdSentToIXRERIA { get; set; }
        public int ReasonCode { get; set; }
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
        public string JALRINEXDecisionNo { get; set; }

      
        [DisplayName("Refactor Customer No (OS-12)")]
        public string RefactorCustomerNo { get; set; }
        #endregion Invisible Detail End

        /// <summary>
        /// There is no [Required] here, so an empty PO number passes: the pattern accepts zero
        /// characters, and the regex check does not act on null.
        /// </summary>
        [DisplayName("PO Number (OS-3)")]
        [RegularExpression("^[a-zA-Z0-9\\s]*$", ErrorMessage = "Please enter alpha numeric values for PO Number (OS-3)")]
        public string PONumber { get; set; }

        /// <summary>
        /// OrderDate carries no attributes, and Validate does not look at it.
        /// </summary>
        public DateTimeOffset? OrderDate { get; set; }
        
        [Required]
        [DisplayName("Ship Date (OS-4)")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? ShipDate { get; set; }

        [Required]
        [DisplayName("Cancel Date (OS-5)")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? CancelDate { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Terms.")]
        [DisplayName("Terms (OS-6)")]
        public int TermId { get; set; }

        [DisplayName("Terms (OS-6)")]
        public string TermName { get; set; }
        

        [DisplayName("Client Log No. (OS-7)")]
        [RegularExpression("^[a-zA-Z0-9\\s]*$", ErrorMessage = "Please enter alpha numeric values for Client Log No. (OS-7)")]
        public string ClientLogNo { get; set; }

        /// <summary>
        /// Under "#.##", 0 shows as an empty string and 1234.567 shows as 1234.57.
        /// </summary>
        [DisplayName("Order Amount (OS-8)")]
        [DisplayFormat(DataFormatString = "{0:#.##}")]
        [Required(ErrorMessage="Please Enter Order Amount")]
        public decimal? OrderAmount { get; set; }

        /// <summary>
        /// Expects ShipDate and CancelDate to hold values, since it reads .Value; [Required] is
        /// what flags them missing. Only calendar dates are compared. A ship date of today passes
        /// and yesterday fails. A cancel date of today fails and tomorrow passes.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errors = new List<ValidationResult>();
            string[] memberNamesShipDate = new[] { "ShipDate" };

            if (ShipDate.Value.Date < DateTimeOffset.Now.Date)//sets a property about error messages, that can be shown together with other error messages.
            {
                errors.Add(new ValidationResult("ShipDate must be current or future date", memberNamesShipDate));
            }


            string[] memberNamesCancelDate = new[] { "CancelDate" };

            if (CancelDate.Value.Date <= DateTimeOffset.Now.Date)         //Display the error on cancel date,
            {
                    errors.Add(new ValidationResult("Cancel must be future date", memberNamesCancelDate));
            }           

            return errors;
        }
    }
}
