/*
 * Maintenance type with a name, active flag and audit fields, owning the maintenance records that
 * point to it through ParticipantMaintenanceTypeId.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ParticipantMaintenanceType : BaseEntity
    {
        public ParticipantMaintenanceType()
        {
            // Starts empty so maintenance records can be added without a null check.
            this.ParticipantMaintenances = new HashSet<ParticipantMaintenance>();
        }

        public int Id { get; set; }
        public string ParticipantType { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ICollection<ParticipantMaintenance> ParticipantMaintenances { get; set; }
    }
}
