/*
 * Entity for a check received as a maturity payment against a ClientMaintenance record and a
 * customer, with amount, payer id, an active flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientMaturityPayment : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public string CheckNo { get; set; }
        public Nullable<decimal> CheckAmount { get; set; }
        public Nullable<int> ReceivedFrom { get; set; }
        /// <summary>
        /// IsActive defaults to false on a new instance, so creators must set it explicitly.
        /// </summary>
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientMaintenance ClientMaintenance { get; set; }
        public virtual CustomerDetail CustomerDetail { get; set; }
    }
}
