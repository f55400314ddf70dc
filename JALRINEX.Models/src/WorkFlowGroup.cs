namespace JALRINEX.Models
{
    /// <summary>
    /// A workflow group. Only its table is named in the context; no member is read by this code.
    /// </summary>
    public class WorkFlowGroup : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
