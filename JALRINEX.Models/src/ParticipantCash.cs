/*
 * Cash payment under a participant maintenance record: payment type, check number and amount, with
 * audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantCash : BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// MaintenanceId is nullable, and the ParticipantMaintenance reference below is the object
        /// form of the same link; this class does not keep the two in step.
        /// </summary>
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> PaymentTypeId { get; set; }
        public string CheckNo { get; set; }
        public Nullable<decimal> PaymentAmount { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ParticipantMaintenance ParticipantMaintenance { get; set; }
    }
}
