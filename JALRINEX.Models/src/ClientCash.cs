/*
 * Entity for a received check and how its amount is split, linked to its ClientMaintenance, its
 * CustomerDetail and a collection of ClientOnAccountCash rows. Most amounts and keys are nullable,
 * so consumers must handle missing values.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientCash : BaseEntity
    {
        public ClientCash()
        {
            // The collection starts as an empty HashSet, so code can add ClientOnAccountCash rows
            // to a new ClientCash without creating the set first.
            this.ClientOnAccountCashes = new HashSet<ClientOnAccountCash>();
        }
    
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public string CheckNo { get; set; }
        public Nullable<decimal> CheckAmount { get; set; }
        public Nullable<int> ReceivedFrom { get; set; }
        public Nullable<decimal> ABLCash { get; set; }
        public Nullable<decimal> UnAppliedCash { get; set; }
        public Nullable<decimal> NonFactoredCash { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<int> ReasonCodeId { get; set; }
        public string InvoiceNo { get; set; }
        public bool IsOnAccountApplied { get; set; }
        public Nullable<System.DateTimeOffset> OnAccountAppliedDate { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public string Notes { get; set; }
    
        /// <summary>
        /// These navigation members are virtual, so a derived type may override them to supply
        /// related rows on demand.
        /// </summary>
        public virtual ClientMaintenance ClientMaintenance { get; set; }
        public virtual CustomerDetail CustomerDetail { get; set; }
        public virtual ICollection<ClientOnAccountCash> ClientOnAccountCashes { get; set; }
    }
}
