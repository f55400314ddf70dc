/*
 * A named fee type that may belong to an AdjustmentType, with an active flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class FeeType:BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// This is nullable, so a fee type can exist without an adjustment type.
        /// </summary>
        public Nullable<int> AdjustmentTypeId { get; set; }
        public string FeeTypeName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    
        public virtual AdjustmentType AdjustmentType { get; set; }
    }
    
}
