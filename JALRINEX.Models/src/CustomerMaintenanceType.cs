/*
 * Lookup entity naming a customer maintenance type, with an active flag and nullable created and
 * modified stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerMaintenanceType : BaseEntity
    {
        public int Id { get; set; }
        public string MaintenanceType { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}
