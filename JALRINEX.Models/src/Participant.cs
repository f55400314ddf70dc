/*
 * Participant record with name, code, address and website details, audit fields, an active flag
 * and the set of maintenance entries recorded against it.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class Participant : BaseEntity
    {
        public Participant()
        {
            // An empty HashSet from the start lets a new participant take maintenance entries at
            // once; membership follows the default equality of ParticipantMaintenance.
            this.ParticipantMaintenances = new HashSet<ParticipantMaintenance>();
        }

        public int Id { get; set; }
        public string ParticipantName { get; set; }
        public string ParticipantDBA { get; set; }
        public string ParticipantCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Website { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
        public virtual ICollection<ParticipantMaintenance> ParticipantMaintenances { get; set; }
    }
}
