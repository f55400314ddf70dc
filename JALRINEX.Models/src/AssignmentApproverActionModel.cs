using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    /// <summary>
    /// Approver decision on an assignment; Range(1, ...) makes a zero AssignmentId or ActionBy fail
    /// model validation.
    /// </summary>
    public class AssignmentApproverActionModel
    {
        /// <summary>
        /// Gets or sets AssignmentId
        /// Model Property AssignmentId
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "required AssignmentId")]
        public int AssignmentId { get; set; }
        /// <summary>
        /// Gets or sets ActionBy
        /// Model Property ActionBy
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "required ActionBy")]
        public int ActionBy { get; set; }
        /// <summary>
        /// Gets or sets Flag
        /// </summary>
        [Required]
        public string Flag { get; set; }
        /// <summary>
        /// Gets or sets Notes
        /// Model Property Notes
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Gets or sets ActionDate
        /// Model Property ActionDate
        /// </summary>
        public DateTimeOffset? ActionDate { get; set; }

        /// <summary>
        /// Not range-checked, so zero passes validation.
        /// </summary>
        public int WorkflowruleId { get; set; }
    }
}
