/*
 * Entity row for a BDO record, linked to one Source through SourceId and the Source navigation.
 * IsActive is a nullable int rather than a bool, so it can be unset as well as set.
 */
namespace JALRINEX.Models
{
    using System;

    public class BDO : BaseEntity
    {
        public int Id { get; set; }
        public int SourceId { get; set; }
        public string BDOName { get; set; }
        public Nullable<int> IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual Source Source { get; set; }
    }
}
