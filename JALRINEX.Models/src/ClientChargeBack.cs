/*
 * Entity row for one charge back under a client maintenance record, with optional ids for type,
 * customer, code and workflow rule, and free-text notes. The constructor starts Invoices as an
 * empty HashSet, so invoices can be attached to a new charge back at once. Only ClientMaintenance
 * has a navigation property; the other ids are plain values.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;

    public class ClientChargeBack : BaseEntity
    {
        public ClientChargeBack()
        {
            this.Invoices = new HashSet<Invoice>();
        }

        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> ChargeBackTypeId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public Nullable<int> ChargeBackCodeId { get; set; }
        public string Notes { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
         public virtual ClientMaintenance ClientMaintenance { get; set; }
         public virtual ICollection<Invoice> Invoices { get; set; }
    }
}
