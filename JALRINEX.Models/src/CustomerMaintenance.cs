/*
 * Entity for a customer maintenance record. It holds an optional maintenance type id, an active
 * flag, audit stamps and the merge history entries that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerMaintenance : BaseEntity
    {
        public CustomerMaintenance()
        {
            // The collection starts empty, so a new record can take merge history entries without
            // a null check.
            this.CustomerMergeHistories = new HashSet<CustomerMergeHistory>();
        }

        public int Id { get; set; }
        public Nullable<int> CustomerMaintenanceTypeId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ICollection<CustomerMergeHistory> CustomerMergeHistories { get; set; }
    }
}
