/*
 * Named adjustment type with audit fields and an active flag, owning the fee types that point back
 * to it through AdjustmentTypeId.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ParticipantAdjustmentType : BaseEntity
    {
        public ParticipantAdjustmentType()
        {
            // Empty from the start, so adding fee types needs no null check.
            this.ParticipantFeeTypes = new HashSet<ParticipantFeeType>();
        }

        public int Id { get; set; }
        public string ParticipantAdjustmentTypeName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
        public virtual ICollection<ParticipantFeeType> ParticipantFeeTypes { get; set; }
    }
}
