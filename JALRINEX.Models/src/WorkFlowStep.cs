namespace JALRINEX.Models
{
    /// <summary>
    /// A workflow step. Only its table is named in the context; no member is read by this code.
    /// </summary>
    public class WorkFlowStep : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
