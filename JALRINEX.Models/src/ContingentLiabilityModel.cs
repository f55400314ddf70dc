/*
 * Form model for creating or editing a contingent liability, checked by data annotation attributes
 * whose messages are shown to the user. Each money field is backed by a private nullable decimal.
 * Its setter rounds the value to two decimal places as it stores it, so every reader, validation
 * included, sees the rounded amount. A null stays null, and Required then rejects it.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ContingentLiabilityModel : BaseModel
    {
         /// <summary>
         /// Backing fields for the rounding properties below; assign through the properties, or the
         /// rounding is skipped.
         /// </summary>
         private decimal? _LiabilityAmount;
        private decimal? _IssuanceFee;
        private decimal? _IssuanceFeePercent;
        private decimal? _DocumentationFee;
        private decimal? _AmendmentFee;
        private decimal? _TotalFee;

        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }

        /// <summary>
        /// The range starts at 1, so the default 0 of an unselected dropdown fails with "Please
        /// Select Liability Type".
        /// </summary>
        [DisplayName("Liability Type (CM-44)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Liability Type")]
        public int LiabilityTypeId { get; set; }

        public String LiabilityTypeName { get; set; }

        [DisplayName("Control Number (CM-45)")]
        [Required(ErrorMessage = "Please Enter Control Number")]
        public string ControlNumber { get; set; }

        [DisplayName("Beneficiary (CM-46)")]
        [Required(ErrorMessage = "Please Enter Beneficiary")]
        public string Beneficiary { get; set; }

        [DisplayName("Collateral (CM-48)")]
        [Required(ErrorMessage = "Please Enter Collateral")]
        public string Collateral { get; set; }

        /// <summary>
        /// The range runs from 0 up to Double.MaxValue, so zero passes even though the message says
        /// positive, and a negative amount fails.
        /// </summary>
        [DisplayName("Liability Amount (CM-47)")]
        [Required(ErrorMessage = "Please Enter Liability Amount")]
        [Range(0, Double.MaxValue, ErrorMessage = "Liability Amount  must be a positive decimal number")]
        public Decimal? LiabilityAmount
        {
            get { return _LiabilityAmount; }
            // Math.Round with two digits rounds decimals half to even: 12.345 is stored as 12.34,
            // 12.355 as 12.36 and 12.346 as 12.35.
            set { _LiabilityAmount = (value == null) ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2); }
        }

        [DisplayName("Issuance Fee	(CM-51)")]
        [Required(ErrorMessage = "Please Enter Issuance Fee")]
        [Range(0, Double.MaxValue, ErrorMessage = "Issuance Fee  must be a positive decimal number")]
        public Decimal? IssuanceFee
        {
            get { return _IssuanceFee; }
            set { _IssuanceFee = (value == null) ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2); }
        }

        /// <summary>
        /// The percentage is rounded to two places like the money fields, so 1.255 becomes 1.26 and
        /// 1.245 becomes 1.24.
        /// </summary>
        [DisplayName("Issuance Fee	Percentage (CM-51)")]
        [Required(ErrorMessage = "Please Enter Issuance Fee Percentage")]
        [Range(0, Double.MaxValue, ErrorMessage = "Issuance Fee Percentage must be a positive decimal number")]
        public Decimal? IssuanceFeePercent
        {
            get { return _IssuanceFeePercent; }
            set { _IssuanceFeePercent = (value == null) ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2); }
        }

        /// <summary>
        /// Months is a nullable int with no rounding: Required rejects an empty value and Range
        /// rejects a negative one.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Issuance Fee Months")]
        [Range(0, Int32.MaxValue, ErrorMessage = "Issuance Fee Months must be a positive number")]
        public int? IssuanceFeeMonths { get; set; }

        [DisplayName("Documentation Fee	(CM-52)")]
        [Required(ErrorMessage = "Please Enter Documentation Fee")]
        [Range(0, Double.MaxValue, ErrorMessage = "Documentation Fee must be a positive decimal number")]
        public Decimal? DocumentationFee
        {
            get { return _DocumentationFee; }
            set { _DocumentationFee = (value == null) ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2); }
        }

        [DisplayName("Amendment Fee	(CM-53)")]
        [Required(ErrorMessage = "Please Enter Amendment Fee")]
        [Range(0, Double.MaxValue, ErrorMessage = "Amendment Fee  must be a positive decimal number")]
        public Decimal? AmendmentFee
        {
            get { return _AmendmentFee; }
            set { _AmendmentFee = (value == null) ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2); }
        }

        /// <summary>
        /// TotalFee is entered and rounded like the other fees, and nothing in this class adds the
        /// separate fees together.
        /// </summary>
        [DisplayName("Total Fee (CM-54)")]
        [Required(ErrorMessage = "Please Enter Total Fee")]
        [Range(0, Double.MaxValue, ErrorMessage = "Total Fee  must be a positive decimal number")]
        public Decimal? TotalFee
        {
            get { return _TotalFee; }
            set { _TotalFee = (value == null) ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2); }
        }

        /// <summary>
        /// Both dates are nullable, so an empty form field binds to null and Required can report
        /// it.
        /// </summary>
        [DisplayName("Issue Date	(CM-49)")]
        [Required(ErrorMessage = "Please Enter Issue Date")]
        public DateTimeOffset? IssueDate { get; set; }

        [DisplayName("Expiration Date (CM-50)")]
        [Required(ErrorMessage = "Please Enter Expiration Date")]
        public DateTimeOffset? ExpirationDate { get; set; }

        [DisplayName("Notes  (CM-40)")]
        [Required(ErrorMessage = "Please Enter Notes")]
        public string Notes { get; set; }

        /// <summary>
        /// SupportingDocuments must be a non-empty string to pass validation, while
        /// SupportingDocumentList holds document grid rows and has no validation.
        /// </summary>
        [Required(ErrorMessage = "Please Upload Supporting Documents")]
        [DisplayName("Supporting Documents")]
        public string SupportingDocuments { get; set; }
        public IEnumerable<DocumentGridModel> SupportingDocumentList { get; set; }
    }
}
