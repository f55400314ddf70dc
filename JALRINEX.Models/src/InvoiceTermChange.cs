/*
 * Records a due date change for one client invoice. It holds the current and requested due dates,
 * the request and approval dates, approval and active flags, notes, audit fields, and a link to
 * its ClientMaintenance.
 */
namespace JALRINEX.Models
{
    using System;

    public partial class InvoiceTermChange : BaseEntity
    {
        /// <summary>
        /// Id is a long, while every other id in the class is an int.
        /// </summary>
        public long Id { get; set; }
        public int MaintenanceId { get; set; }
        public int ClientId { get; set; }
        public int InvoiceId { get; set; }
        public Nullable<System.DateTimeOffset> DueDate { get; set; }
        public Nullable<System.DateTimeOffset> RequestedDueDate { get; set; }
        public Nullable<System.DateTimeOffset> DateRequested { get; set; }
        public Nullable<System.DateTimeOffset> DateApproved { get; set; }
        public string Notes { get; set; }
        public bool IsApproved { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ClientMaintenance ClientMaintenance { get; set; }
    }
}
