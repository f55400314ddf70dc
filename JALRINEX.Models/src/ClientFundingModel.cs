/*
 * Holds the data a client funding request is entered and validated with: fee type, available and
 * requested amounts, fee, notes, funding outcome, approver, workflow rule and contingent liability
 * details.
 */
namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    public class ClientFundingModel : BaseModel
    {
        public int Id { get; set; }
        /// <summary>
        /// The property is a non-nullable int, so an unset value is 0, which falls outside
        /// 1..Int32.MaxValue and produces the selection error.
        /// </summary>
        [DisplayName("Wire/ACH (CM-3)")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Wire/ACH")]
        public int FeeType { get; set; }
        [DisplayName("Available (CM-6)")]
        public decimal? AvailableAmount { get; set; }
        /// <summary>
        /// Required fails only when the value is null; an entered 0 passes.
        /// </summary>
        [DisplayName("Funding Amount (CM-7)")]
        [Required(ErrorMessage = "Please Enter Funding Amount")]
        public decimal? FundingAmount { get; set; }
        [DisplayName("Wire/ACH Fee (CM-8)")]
        [Required(ErrorMessage = "Please Enter Wire/ACH Fee")]
        public decimal? FeeAmount { get; set; }
        public decimal? AmountFunded { get; set; }
        [DisplayName("Notes (CM-26)")]
        public string Notes { get; set; }
        public DateTimeOffset? FundDate { get; set; }
        public string ReferenceNo { get; set; }
        public bool IsEmail { get; set; }
        public int? ApproverId { get; set; }
        public int WorkFlowRuleId { get; set; }
        /// <summary>
        /// Flag paired with the nullable ContingentId and the ContingentLiabilityAmount that
        /// follow.
        /// </summary>
        public bool IsContingentType { get; set; }
        public int? ContingentId { get; set; }
        public decimal ContingentLiabilityAmount { get; set; }
    }
}
