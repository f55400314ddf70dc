/*
 * Entity for one on-account cash entry tied to a ClientMaintenance, a customer and optionally a
 * parent ClientCash. It tracks unapplied, discount and non-factored amounts, along with when
 * on-account application and non-factored approval took effect.
 */
using System;

namespace JALRINEX.Models
{
    public  class ClientOnAccountCash : BaseEntity
    { 
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        /// <summary>
        /// CashId is nullable but ParentId is a plain int, so an unset ParentId reads 0 rather than
        /// null.
        /// </summary>
        public Nullable<int> CashId { get; set; }
        public int ParentId { get; set; }
        public string CheckNo { get; set; }
        public Nullable<decimal> CheckAmount { get; set; }
        public Nullable<int> ReceivedFrom { get; set; }
        public Nullable<decimal> UnAppliedCash { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public bool IsOnAccountApplied { get; set; }
        public Nullable<System.DateTimeOffset> OnAccountAppliedDate { get; set; }
        public Nullable<decimal> NonFactoredCash { get; set; }
        /// <summary>
        /// Each flag has a matching nullable date (OnAccountAppliedDate, NonFactoredApprovedDate).
        /// Setting a flag does not fill its date, so callers must set both.
        /// </summary>
        public bool IsNonFactoredApproved { get; set; }
        public Nullable<int> ReasonCodeId { get; set; }
        public string InvoiceNo { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<System.DateTimeOffset> NonFactoredApprovedDate { get; set; }
        public string Notes { get; set; }
    
        public virtual ClientMaintenance ClientMaintenance { get; set; }
        public virtual CustomerDetail CustomerDetail { get; set; }
        public virtual ClientCash ClientCash { get; set; }
    }
}
