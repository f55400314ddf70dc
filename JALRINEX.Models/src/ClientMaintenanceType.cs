/*
 * A lookup row that names one kind of client maintenance, with an active flag and audit fields.
 * ClientMaintenance stores only the numeric type id.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientMaintenanceType:BaseEntity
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
