/*
 * Entity naming one maintenance type, with an active flag and created and modified audit fields
 * that may each be null.
 */
using System;

namespace JALRINEX.Models
{    
   public class RefactorMaintenanceType : BaseEntity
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
