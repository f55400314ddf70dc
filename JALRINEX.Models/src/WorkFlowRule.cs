namespace JALRINEX.Models
{
    /// <summary>
    /// A workflow rule (the state a record reaches); its Id is the WorkFlowRuleId of
    /// WorkFlowTransaction (GlobalEnums.WorkFlowRule values).
    /// </summary>
    public class WorkFlowRule : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
