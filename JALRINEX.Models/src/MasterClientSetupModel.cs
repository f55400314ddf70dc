/*
 * Captures a master client's setup and validates it in two layers. Attributes check each field on
 * its own, and Validate adds rules that depend on other values, chiefly MasterLoanType deciding
 * which EligibilityCriteria fields must be filled. The constructor creates the four nested models
 * so that Validate and views can read EligibilityCriteria and the others right away. Errors from
 * Validate carry no member names, so they surface as model-level messages rather than next to a
 * field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Text.RegularExpressions;
namespace JALRINEX.Models
{
    public class MasterClientSetupModel : BaseModel, IValidatableObject
    {
        public MasterClientSetupModel()
        {
            this.EligibilityCriteria = new EligibilityCriteriaModel();
            this.InEligibleSetAside = new InEligibleSetAsideModel();
            this.SubLoanSetup = new SubLoanSetupModel();
            this.Document = new DocumentGridModel();
            IsChildUpdate = false;
        }

        public int Id { get; set; }
        public int ClientId { get; set; }

        [Required(ErrorMessage = "Please Enter Previous Factor.")]
        [DisplayName("Previous Factor (A-2)")]
        public string PreviousFactor { get; set; }

        [Required(ErrorMessage = "Please Enter LOI.")]
        [DisplayName("LOI(A-3)")]
        public int? LOI { get; set; }

        [Required(ErrorMessage = "Please Enter UCC Date.")]
        [DisplayName("UCC Date(A-4)")]
        public DateTimeOffset? UCCDate { get; set; }

        [Required(ErrorMessage = "Please Enter UCC Expiration Date.")]
        [DisplayName("UCC Expiration Date(A-5)")]
        public DateTimeOffset? UCCExpirationDate { get; set; }

        [Required(ErrorMessage = "Please Select Verification")]
        [DisplayName("Verification(A-6)")]
        public string Verification { get; set; }

        [Required(ErrorMessage = "Please Enter Expected Annual Volume.")]
        [DisplayName("Expected Annual Volume(A-7)")]
        public decimal? Volume { get; set; }

        [Required(ErrorMessage = "Please Enter Risk Rating.")]
        [DisplayName("Risk Rating(A-8)")]
        public decimal? FFRiskRating { get; set; }

        [Required(ErrorMessage = "Please Enter Average Invoice Size.")]
        [DisplayName("Average Invoice Size(A-9)")]
        public decimal? AvgInvSize { get; set; }

        [Required(ErrorMessage = "Please Enter Client Credit Limit.")]
        [DisplayName("Client Credit Limit(A-10)")]
        public decimal? ClientCreditLimit { get; set; }

        /// <summary>
        /// Range(1, Int32.MaxValue) rejects 0 and negatives, so a dropdown left at 0 fails with the
        /// select message; MasterLoanType and AccountExecutive use the same rule.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Industry Type.")]
        [DisplayName("Industry(A-11)")]
        public int? Industry { get; set; }

        [DisplayName("Industry NAICS Code(A-11)")]
        public string IndustryNAICSCode { get; set; }

        [Required(ErrorMessage = "Please Enter Tax Guard")]
        [DisplayName("Tax Guard(A-12)")]
        public int? TaxGaurd { get; set; }

        [Required(ErrorMessage = "Please Enter Tax Guard Amount")]
        [DisplayName("Tax Guard Amount(A-13)")]
        public decimal? TaxGaurdAmount { get; set; }

        [Required(ErrorMessage = "Please Enter Tax Guard Date.")]
        [DisplayName("Date Of TaxGuard (A-14)")]
        public DateTimeOffset? TaxGaurdDate { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Master Loan Type.")]
        [DisplayName("Master Loan Type(A-15)")]
        public int? MasterLoanType { get; set; }

        [Required(ErrorMessage = "Please Enter Advance Rate.")]
        [DisplayName("Advance Rate(A-16)")]
        public decimal? AdvanceRate { get; set; }

        [Required(ErrorMessage = "Please Enter Short Pay Rule.")]
        [DisplayName("Short Pay Rule(A-17)")]
        public decimal? ShortPayRule { get; set; }

        [Required(ErrorMessage = "Please Enter InEligibility Set Aside.")]
        [DisplayName("InEligibility Set Aside(A-18)")]
        public decimal? Ineligibility { get; set; }

        /// <summary>
        /// Accepts exactly three letters and then five digits, optionally followed by a dash, two
        /// digits and "-1". "ABC12345" and "ABC12345-01-1" match, while "AB123456" and
        /// "ABC12345-01-2" do not.
        /// </summary>
        [Required(ErrorMessage = "Please Enter ClientNo.")]
        [RegularExpression(@"((^[A-Za-z]{3}[0-9]{5}$)|(^[A-Za-z]{3}[0-9]{5}-[0-9]{2}-1$))", ErrorMessage = "Please enter valid ClientNo.")]
        [DisplayName("Client # (A-19)")]
        public string ClientNo { get; set; }

        [Required(ErrorMessage = "Please Enter Contract Date.")]
        [DisplayName("Contract Date(A-22)")]
        public DateTimeOffset? ContractDate { get; set; }

        [Required(ErrorMessage = "Please Enter Maturity Date.")]
        [DisplayName("Maturity Date(A-23)")]
        public DateTimeOffset? MaturityDate { get; set; }

        [Required(ErrorMessage = "Please Enter Term.")]
        [DisplayName("Renewal Term(A-24)")]
        public int? Term { get; set; }

        [Required(ErrorMessage = "Please Enter Renewal Notice.")]
        [DisplayName("Renewal Notice(A-25)")]
        public int? RenewalNotice { get; set; }

        [DisplayName("Recourse(A-26)")]
        public bool Recourse { get; set; }

        [DisplayName("Notification(A-28)")]
        public bool Notification { get; set; }

        [DisplayName("Corporate Documents (A-20)")]
        public string CorporateDocuments { get; set; }

        [DisplayName("Approval Documents (A-21)")]
        public string ApprovalDocuments { get; set; }

        public bool IsChildUpdate { get; set; }

        [Required(ErrorMessage = "Please Select Group Code.")]
        [DisplayName("Group Code (A-30)")]
        public bool GroupCode { get; set; }

        /// <summary>
        /// Only letters, digits and the plain space character pass, and at least one is needed;
        /// Validate adds the length limit of 5 to 8.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Index Ref ID.")]
        [RegularExpression(@"^[A-Za-z0-9 ]+$", ErrorMessage = "Please Enter Alpha Numeric values for Index Ref ID")]
        [DisplayName("Index Ref ID(A-31)")]
        public string IndexRefID { get; set; }

        /// <summary>
        /// Uses the same character rule as IndexRefID; Validate limits its length to 8 to 10.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Unique ID.")]
        [RegularExpression(@"^[A-Za-z0-9 ]+$", ErrorMessage = "Please Enter Alpha Numeric values for Unique ID")]
        [DisplayName("Unique ID(A-32)")]
        public string UniqueID { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Account Executive Name.")]
        [DisplayName("Account Executive(A-1)")]
        public int? AccountExecutive { get; set; }
        /// <summary>
        /// Validate reads this object's fields directly, which is why the constructor creates it.
        /// </summary>
        public EligibilityCriteriaModel EligibilityCriteria { get; set; }
        public InEligibleSetAsideModel InEligibleSetAside { get; set; }
        public SubLoanSetupModel SubLoanSetup { get; set; }

        public DocumentGridModel Document { get; set; }
        /// <summary>
        /// Unlike Document, this list is not created by the constructor and stays null until it is
        /// assigned.
        /// </summary>
        public List<DocumentGridModel> UploadedDocumentList { get; set; }

        /// <summary>
        /// Collects every failure instead of stopping at the first, so one call can return several
        /// messages.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errors = new List<ValidationResult>();
            // One or more letters, digits or spaces, with no other whitespace; reused below for
            // both IDs.
            Regex regexUniqueCode = new Regex(@"^[A-Za-z0-9 ]+$");
            // Loan type 1 needs all five criteria values. If any of them is null, one combined
            // message is added rather than one per field. Any other loan type value, including
            // null, skips both eligibility checks.
            if (MasterLoanType == 1)
            {
                if (EligibilityCriteria.ConcentrationLimit == null || EligibilityCriteria.DaysInEligible == null || EligibilityCriteria.DaysInEligibleType == null || EligibilityCriteria.CrossAge == null || EligibilityCriteria.Dilution == null)
                {
                    errors.Add(new ValidationResult("Please Enter Values For Eligibility Criteria"));
                }
            }
            // Loan type 2 needs only DaysOldObsolete.
            if (MasterLoanType == 2)
            {
                if (EligibilityCriteria.DaysOldObsolete == null)
                {
                    errors.Add(new ValidationResult("Please Enter Values For Eligibility Criteria"));
                }
            }

            // A null ID skips both the length and pattern checks here, leaving [Required] to
            // report it. The bounds are inclusive: "ABC12" (5) and "ABCD1234" (8) pass, while
            // "ABC1" (4) fails.
            if (IndexRefID != null)
            {
                if (IndexRefID.Length > 8 || IndexRefID.Length < 5)
                {
                    errors.Add(new ValidationResult("Index Ref ID length should be 5 to 8 "));
                }
            }
            // Inclusive 8 to 10: a 7-character value fails, and values of 8, 9 or 10 characters
            // pass.
            if (UniqueID != null)
            {
                if (UniqueID.Length > 10 || UniqueID.Length < 8)
                {
                    errors.Add(new ValidationResult("Unique ID length should be 8 to 10 "));
                }
            }
            // This runs independently of the length checks, so "AB#1" yields both a length message
            // and an alphanumeric message.
            if (IndexRefID != null && !regexUniqueCode.IsMatch(IndexRefID))
            {
                errors.Add(new ValidationResult("Please Enter Alpha Numeric values for Index Ref ID"));
            }
            if (UniqueID != null && !regexUniqueCode.IsMatch(UniqueID))
            {
                errors.Add(new ValidationResult("Please Enter Alpha Numeric values for Unique ID "));
            }
            return errors;
        }

    }


}
