/*
 * Holds the funding part of a participant maintenance form: type, ACH or wire choice, amounts and
 * the later approval fields.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ParticipantFundingModel : BaseModel
    {

        public int Id { get; set; }

        /// <summary>
        /// Range from 1 makes 0, the unset value, fail with the select message.
        /// </summary>
        [DisplayName("Type (PM-2)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Type")]
        public int Type { get; set; }

        [DisplayName("ACH/Wire (PM-7)")]
        [Required(ErrorMessage = "Please Select Wire/ACH")]
        public string FeeType { get; set; }

        /// <summary>
        /// Nullable, so an empty input binds to null and Required can report it.
        /// </summary>
        [DisplayName("Funding Amount (PM-8)")]
        [Required(ErrorMessage = "Please Enter Funding Amount")]
        public decimal? FundingAmount { get; set; }

        [DisplayName("Wire/ACH Fee (PM-9)")]
        [Required(ErrorMessage = "Please Enter Wire/ACH Fee")]
        public decimal? FeeAmount { get; set; }

        /// <summary>
        /// The approval fields from here down carry no rules.
        /// </summary>
        public decimal? AmountFunded { get; set; }

        public DateTimeOffset? FundDate { get; set; }

        public string ReferenceNo { get; set; }

        public bool IsEmail { get; set; }

        public int? ApproverId { get; set; }

        public int WorkFlowRuleId { get; set; }
    }
}
