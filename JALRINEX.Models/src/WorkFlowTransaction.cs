namespace JALRINEX.Models
{
    using System;

    /// <summary>
    /// One step of a workflow history: which workflow (WorkFlowId), for which record
    /// (WorkFlowForId), reached which rule (WorkFlowRuleId) and when.
    /// </summary>
    public class WorkFlowTransaction : BaseEntity
    {
        public int Id { get; set; }
        public int WorkFlowId { get; set; }
        public int WorkFlowForId { get; set; }
        public int WorkFlowRuleId { get; set; }
        public System.DateTimeOffset WorkFlowDate { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
    }
}
