/*
 * Entity recording whether a customer, and optionally one invoice, is eligible under a
 * ClientMaintenance record, with audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientEligibility : BaseEntity
    {
        /// <summary>
        /// Id is a long, unlike the int keys elsewhere in these models, so code that copies it into
        /// an int can overflow.
        /// </summary>
        public long Id { get; set; }
        public int ClientMaintenanceId { get; set; }
        public int CustomerId { get; set; }
        public Nullable<int> InvoiceId { get; set; }
        public bool IsEligible { get; set; }
        public Nullable<int> InEligibleId { get; set; }
        public Nullable<int> OldInEligibleId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientMaintenance ClientMaintenance { get; set; }
    }
}
