/*
 * Holds a client order's entered values for editing and checks them in two stages. Data-annotation
 * attributes handle presence, format and selection, and Validate adds date rules that compare
 * ShipDate and CancelDate with today. The errors from Validate carry member names, so they appear
 * beside the date fields rather than as model-wide messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientOrderDetailModel : BaseModel, IValidatableObject
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        public int CustomerId { get; set; }

        public int OrdSentToIXRERIA { get; set; }

        public int ReasonCode { get; set; }

        public int CustomerType { get; set; }

        [DisplayName("Customer Name(CO-3)")]
        public string CustomerName { get; set; }

        [DisplayName("Customer No (CO-4)")]
        public string CustomerNo { get; set; }

        [DisplayName("Refactor Customer No (OS-12)")]
        public string RefactorCustomerNo { get; set; }

        /// <summary>
        /// The pattern allows letters, digits and any whitespace, and it also matches zero
        /// characters, so [Required] is what stops a blank PO number.
        /// </summary>
        [Required]
        [DisplayName("PO Number (CO-5)")]
        [RegularExpression("^[a-zA-Z0-9\\s]*$", ErrorMessage = "Please enter alpha numeric values for PO Number (CO-5)")]
        public string PONumber { get; set; }

        [Required]
        [DisplayName("Ship Date (CO-7)")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? ShipDate { get; set; }
        
        [Required]
        [DisplayName("Cancel Date (CO-8)")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? CancelDate { get; set; }

        /// <summary>
        /// A TermsId of 0, the int default when nothing is picked, falls below the minimum of 1 and
        /// raises the select-terms message.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Terms.")]
        [DisplayName("Terms (OS-6)")]
        public int TermsId { get; set; }
        
        [DisplayName("Terms (CO-9)")]
        public string TermsName { get; set; }

        [DisplayName("Client Log No. (CO-6)")]     
        [RegularExpression("^[a-zA-Z0-9\\s]*$", ErrorMessage = "Please enter alpha numeric values for Client Log No. (CO-6)")]
        public string ClientLogNo { get; set; }

        /// <summary>
        /// The "#.##" format drops trailing zeros and rounds to two places: 1234.567 shows as
        /// 1234.57, 12.50 as 12.5, and 0 as an empty string.
        /// </summary>
        [DisplayName("Order Amount (CO-10)")]    
        [DisplayFormat(DataFormatString = "{0:#.##}")]
        [Required(ErrorMessage="Please Enter Order Amount")]
        public decimal? OrderAmount { get; set; }
        
        [DisplayName("JALRINEX Decision No. (CO-11)")]
        public string JALRINEXDecisionNo { get; set; }


        /// <summary>
        /// Reads ShipDate.Value and CancelDate.Value directly, so it expects both to be set;
        /// [Required] is what reports them missing. Only calendar dates are compared, so time of
        /// day is ignored. A ship date of today passes and yesterday fails. The cancel date must be
        /// at least tomorrow, so a cancel date of today fails.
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
