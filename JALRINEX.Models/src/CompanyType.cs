/*
 * A named company type lookup row with audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class CompanyType:BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// This is a nullable int rather than a bool, so an active check must compare numbers and
        /// must also handle null.
        /// </summary>
        public Nullable<int> IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
    
}
