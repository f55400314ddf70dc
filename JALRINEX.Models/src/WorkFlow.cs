namespace JALRINEX.Models
{
    /// <summary>
    /// A workflow; its Id is the WorkFlowId of WorkFlowTransaction (GlobalEnums.WorkFlow values).
    /// </summary>
    public class WorkFlow : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
