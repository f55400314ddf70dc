/*
 * Entity for a reason code with a name, a description, an optional status id and optional audit
 * fields, plus a collection of action codes and a single order status reference.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ReasonCodes:BaseEntity
    {
        public ReasonCodes()
        {
            // Starting with an empty set lets callers add action codes without a null check;
            // adding the same instance twice keeps one entry.
            this.ActionCodes = new HashSet<ActionCode>();
        }
    
        public int Id { get; set; }
        public string CodeName { get; set; }
        public string Description { get; set; }
        public Nullable<int> StatusId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    
        public virtual ICollection<ActionCode> ActionCodes { get; set; }
        public virtual OrderStatus OrderStatu { get; set; }
    }
}
