/*
 * An industry type lookup row with audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class Industry:BaseEntity
    {
        public int Id { get; set; }
        public string IndustryType { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// This is an int, not a bool, so active checks compare numbers, and a new instance reads
        /// 0.
        /// </summary>
        public int IsActive { get; set; }
    }
    
}
