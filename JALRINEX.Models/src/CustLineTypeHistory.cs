/*
 * One dated line type entry for a customer, tied to a CustomerDetail, with an active flag and
 * audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class CustLineTypeHistory:BaseEntity
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// The line type is free text, not an id.
        /// </summary>
        public string LineType { get; set; }
        public Nullable<System.DateTimeOffset> LineTypeDate { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual CustomerDetail CustomerDetail { get; set; }
    }
}
