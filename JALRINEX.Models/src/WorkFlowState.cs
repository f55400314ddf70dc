namespace JALRINEX.Models
{
    /// <summary>
    /// A workflow state. Only its table is named in the context; no member is read by this code.
    /// </summary>
    public class WorkFlowState : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
