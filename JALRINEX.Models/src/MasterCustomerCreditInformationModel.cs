/*
 * Holds a customer's credit profile: refactor settings, surcharge, statement and aging flags,
 * credit insurance limit and expiry, internal limit, rating, review dates and identifiers.
 * Attribute checks run on single properties. Validate adds the cross-field rules that tie the
 * Refactored, CreditInsured and Surcharge flags to their related values. Each rule adds its own
 * message, so one call can return up to three errors.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    public class MasterCustomerCreditInformationModel : IValidatableObject
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        [Required(ErrorMessage = "Please Enter Refactor")]
        [DisplayName("Refactor (ECI-1)")]
        public bool Refactored { get; set; }
        [DisplayName("Refactor Approved Limit(ECI-2)")]
        public decimal ApprovedLimit { get; set; }
        [DisplayName("Refactor Line Type (ECI-3)")]
        public int? LineType { get; set; }
        /// <summary>
        /// Second line type id stored next to LineType; nothing in this class compares the two.
        /// </summary>
        public int? OldLineType { get; set; }
        public string LineTypeName { get; set; }
        [Required(ErrorMessage = "Please Enter Surcharge")]
        [DisplayName("Surcharge (ECI-4)")]
        public bool Surcharge { get; set; }
        [DisplayName("Surcharge Fee")]
        public decimal? SurchargeFee { get; set; }
        [DisplayName("Statements (NC-29)")]
        public bool Statements { get; set; }
        [DisplayName("Credit Insured (ECI-5)")]
        public bool CreditInsured { get; set; }
        /// <summary>
        /// Required rejects null here even when CreditInsured is false.
        /// </summary>
        [DisplayName("Credit Insured Limit (ECI-6)")]
        [Required(ErrorMessage = "Please Enter Credit Insured Limit")]
        public decimal? CreditInsuranceLimit { get; set; }
        [DisplayName("Expiration Date (ECI-7)")]
        public DateTimeOffset? ExpirationDate { get; set; }
        [DisplayName("Internal Credit Limit (ECI-8)")]
        public decimal? InternalCreditLimit { get; set; }
        [DisplayName("Limit SetBy (ECI-9)")]
        public String LimitSetBy { get; set; }
        [DisplayName("Credit Rating (ECI-10)")]
        public string CreditRating { get; set; }
        [DisplayName("Credit Rating Date (ECI-11)")]
        public DateTimeOffset? CreditRatingDate { get; set; }
        [DisplayName("Notes (ECI-12)")]
        public string Notes { get; set; }
        public int? CreatedBy { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }
        [DisplayName("Non - Note Aging Transmission")]
        public bool AgingTransmission { get; set; }
        [DisplayName("Review Date")]
        public DateTimeOffset? ReviewDate { get; set; }
        [DisplayName("Next Review Date")]
        public DateTimeOffset? NextReviewDate { get; set; }
        [DisplayName("DUNS Number")]
        public string DUNSNumber { get; set; }
        [DisplayName("Stock Symbol")]
        public string StockSymbol { get; set; }
        /// <summary>
        /// Collects every failing rule into one list instead of stopping at the first.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var errors = new List<ValidationResult>();
            // Only an explicit 0 triggers this: for a nullable int, null == 0 is false, so
            // Refactored with a null LineType adds no error.
            if (Refactored && LineType == 0)
            {
                errors.Add(new ValidationResult("Please Enter Refactor Line Type."));
            }
            // Catches a limit of exactly 0; a null limit is left to the Required attribute,
            // because null == 0 is false.
            if (CreditInsured && CreditInsuranceLimit == 0)
            {
                errors.Add(new ValidationResult("Please Enter Credit Insurance Limit."));
            }
            // Checks null and 0 separately, so with Surcharge true both a null fee and 0 add the
            // error, while 2.5 passes.
            if (Surcharge && (SurchargeFee == 0 || SurchargeFee == null))
            {
                errors.Add(new ValidationResult("Please Enter Surcharge Fee."));
            }
            return errors;
        }

    }
}
