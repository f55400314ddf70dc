/*
 * Entity for a named source with optional audit fields, owning a collection of BDO records that
 * the constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    
    public class Source : BaseEntity
    {
        public Source()
        {
            this.BDOes = new HashSet<BDO>();
        }
    
        public int Id { get; set; }
        public string SourceName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// An int rather than a bool, so an activity check compares it with a number and must
        /// handle null.
        /// </summary>
        public Nullable<int> IsActive { get; set; }

        public virtual ICollection<BDO> BDOes { get; set; }
    }
}
