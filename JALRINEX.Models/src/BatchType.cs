/*
 * Lookup entity for batch kinds. The constructor fills BatchProcesses with an empty HashSet, so
 * rows that point back through BatchProcess.BatchType can be added without a null check.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;

    public class BatchType: BaseEntity
    {
        public BatchType()
        {
            this.BatchProcesses = new HashSet<BatchProcess>();
        }

        public int Id { get; set; }
        public string BatchTypeName { get; set; }
        public Nullable<int> IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ICollection<BatchProcess> BatchProcesses { get; set; }
    }
}
