/*
 * Carries one approval decision for selected client and participant transfers: the two lists of
 * transfer records, the acting user and two flags. Validate requires at least one record across
 * both lists. The attributes on OtherApprovalRecord constrain each record's ids and amount.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace JALRINEX.Models
{
    public class OtherApprovalUpdateModel:IValidatableObject
    {
        public List<OtherApprovalRecord> selctedClientTransfers { get; set; }
        public List<OtherApprovalRecord> selectedParticipantTransfers { get; set; }
        public int UserId { get; set; }
        public bool IsActive { get; set; }
        public bool IsApproved { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errorMessages = new List<ValidationResult>();
            // At least one of the client or participant transfer lists must contain something.
            if ((selctedClientTransfers == null || selctedClientTransfers.Count() == 0)
                && (selectedParticipantTransfers == null || selectedParticipantTransfers.Count() == 0))
            {
                // A null list and an empty list count the same, so a null client list together
                // with one participant record passes. The error has no member name.
                errorMessages.Add(new ValidationResult("Please Select atleast One record"));
            }
            return errorMessages;
        }
    }



    public class OtherApprovalRecord
    {
        /// <summary>
        /// Range treats null as valid, so a missing id passes these checks and only a present value
        /// below 1, such as 0, fails. Required on TransferAmount is what rejects a missing amount.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Client Transfer Id")]
        public int? Id { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Provide From Client Id")]
        public int? FromClientId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Provide From SubLoanType")]
        public int? FromSubLoanSetupId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Provide To Client Id")]
        public int? ToClientId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Provide To SubLoanType")]
        public int? ToSubLoanSetupId { get; set; }
        public string Notes { get; set; }

        [Required(ErrorMessage = "Please Provide Transfer Amount")]
        public decimal?TransferAmount { get; set; }
        public int participantId { get; set; }
    }
}
