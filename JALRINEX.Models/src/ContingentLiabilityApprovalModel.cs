/*
 * Carries a list of contingent liability ids with the acting user, a flag and a workflow rule id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ContingentLiabilityApprovalModel
    {
        /// <summary>
        /// The only constructor is private, so outside code cannot call new on this class, and the
        /// list starts empty rather than null.
        /// </summary>
        private ContingentLiabilityApprovalModel()
        {
            this.ContingentLiabilities = new List<int>();
        }

        public List<int> ContingentLiabilities { get; set; }
        public int CreatedBy { get; set; }
        public string Flag { get; set; }
        public int WorkFlowRuleId { get; set; }
    }
}
