/*
 * Batch request listing contingent ids with a creator and a workflow rule. The list starts empty
 * rather than null.
 */
using System.Collections.Generic;
using System.Web;

namespace JALRINEX.Models
{
    public class ContingentFundingApprovalModel
    {
        public ContingentFundingApprovalModel()
        {
            this.ContingentIds = new List<int>();
        }
        public List<int> ContingentIds { get; set; }
        public int CreatedBy { get; set; }
        public int WorkFlowRuleId { get; set; }
    }
}
