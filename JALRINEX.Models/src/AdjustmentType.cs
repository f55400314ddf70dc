/*
 * Entity for a named adjustment type with an active flag and audit stamps. It holds the fee types
 * that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AdjustmentType : BaseEntity
    {
        public AdjustmentType()
        {
            // FeeTypes starts as an empty HashSet, so a new instance can take fee types without a
            // null check.
            this.FeeTypes = new HashSet<FeeType>();
        }
        public int Id { get; set; }

        public string AdjustmentTypeName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }

        public virtual ICollection<FeeType> FeeTypes { get; set; }
    }
}
