/*
 * View models for approving selected records and for entering bank relationship details.
 * ApprovalModel carries the chosen record ids, sub-loan ids, a workflow rule id and the acting
 * user, and its Validate reports one form-level error when no id was chosen.
 * BankRelationShipLiteModel is a flat, display-ready row for listing bank relationships with a
 * selection box and approval status. BankRelationshipModel is the full entry form, checked through
 * DataAnnotations attributes, and it inherits the active-by-default flag from BaseModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;


namespace JALRINEX.Models
{
    public class ApprovalModel : IValidatableObject
    {
        public int[] Ids { get; set; }
        public int[] SubLoanIds { get; set; }
        public int WorkFlowRuleId { get; set; }
        public int CreatedBy { get; set; }

        /// <summary>
        /// ApprovalModel does not derive from BaseModel, so IsActive starts false here rather than
        /// true.
        /// </summary>
        [DisplayName("Active")]
        public bool IsActive { get; set; }
        /// <summary>
        /// Only Ids is checked. A null or empty array gives one ValidationResult with no member
        /// names, so it appears as a summary error. For example, Ids = {5} with SubLoanIds null
        /// returns an empty list.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            if (Ids == null || Ids.Length ==0)
            {
                results.Add(new ValidationResult("Please Select atleast One record"));
            }
            return results;
        }
    }
    /// <summary>
    /// Grid row: status, date and user arrive as preformatted strings, and PaymentType is text here
    /// while the entry form keeps it as a bool.
    /// </summary>
    public class BankRelationShipLiteModel
    {
        public int Id { get; set; }
        public int BankRelationshipTypeId { get; set; }
        public int BankRelationshipTypeValue { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Status")]
        public string ApprovalStatus { get; set; }

        [DisplayName("Date")]
        public string Date { get; set; }

        [DisplayName("User")]
        public string User { get; set; }


        [DisplayName("Bank Name")]
        public string BankName { get; set; }

        [DisplayName("ABA Routing No.")]
        public long? ABARoutingNo { get; set; }

        [DisplayName("For Credit To")]
        public string CreditTo { get; set; }

        [DisplayName("Account No.")]
        public string AccountNo { get; set; }

        [DisplayName("Type")]
        public string PaymentType { get; set; }

        public bool IsActive { get; set; }
    }

    public class BankRelationshipModel : BaseModel
    {
        /// <summary>
        /// Creating Document up front lets the view bind its fields without a null check;
        /// BankRelationshipDocumentList stays null until assigned.
        /// </summary>
        public BankRelationshipModel()
        {
            Document = new DocumentGridModel();
        }
        public int Id { get; set; }
        public int BankRelationshipTypeId { get; set; }
        public int BankRelationshipTypeValue { get; set; }
        
        [Required(ErrorMessage = "Please enter Bank Name.")]
        [DisplayName("Bank Name (H-8)")]
        public string BankName { get; set; }

        [Required(ErrorMessage = "Please enter Street Address.")]
        [DisplayName("Street Address (H-9)")]
        public string Address { get; set; }

        [Required(ErrorMessage = "Please enter City.")]
        [DisplayName("City (H-10)")]
        public string City { get; set; }

        [Required(ErrorMessage = "Please select State.")]
        [DisplayName("State (H-11)")]
        public string State { get; set; }

        /// <summary>
        /// Required reports a blank value; otherwise the pattern accepts five digits with an
        /// optional dash and four more, so 12345 and 12345-1234 pass while 1234 or 12345-12 fail.
        /// </summary>
        [Required(ErrorMessage = "Please enter valid postal zip code.")]
        [RegularExpression(@"(^\d{5}(-\d{4})?$)", ErrorMessage = "Please enter valid Zip Code eg: 12345 (or) 12345-1234")]
        [DisplayName("Zip (H-12)")]
        public string Zip { get; set; }

        [Required(ErrorMessage = "Please enter ABA Routing Number")]
        [DisplayName("ABA Routing Number(H-13)")]
        public long? ABARoutingNo { get; set; }

        [Required(ErrorMessage = "Please enter For Credit To.")]
        [DisplayName("For Credit To (H-14)")]
        public string CreditTo { get; set; }

        [Required(ErrorMessage = "Please enter Account Number.")]
        [DisplayName("Account Number (H-15)")]
        public string AccountNo { get; set; }

        [DisplayName("Attached Document (H-16)")]
        public string AttachedDocuments { get; set; }

        [Required(ErrorMessage = "Please select Payment Type.")]
        [DisplayName("Payment Type (H-17)")]
        public bool PaymentType { get; set; }

        public List<DocumentGridModel> BankRelationshipDocumentList { get; set; }
        public DocumentGridModel Document { get; set; }
    }

}
