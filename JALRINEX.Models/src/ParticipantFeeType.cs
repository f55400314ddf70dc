/*
 * Fee type name under an adjustment type, with audit fields and an active flag.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantFeeType : BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// AdjustmentTypeId is nullable, so a fee type may carry no adjustment type; the reference
        /// below is the object form of that link.
        /// </summary>
        public Nullable<int> AdjustmentTypeId { get; set; }
        public string FeeTypeName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }

        public virtual ParticipantAdjustmentType ParticipantAdjustmentType { get; set; }
    }
}
