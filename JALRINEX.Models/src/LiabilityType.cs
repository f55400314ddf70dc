/*
 * Names a liability type, with an active flag and nullable audit fields recording who created or
 * last changed the row and when.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class LiabilityType : BaseEntity
    {
        public int Id { get; set; }
        public string LiabilityTypeName { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}
