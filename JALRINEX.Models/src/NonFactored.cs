/*
 * Names a reason code, with an active flag and nullable audit fields recording who created or last
 * changed it and when.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class NonFactored : BaseEntity
    {
        public int Id { get; set; }
        public string ReasonCodeName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    }
}
