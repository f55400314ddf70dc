/*
 * A country lookup row that pairs an abbreviation with a country name. It also carries an active
 * flag and nullable audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class Countries:BaseEntity
    {
        public int Id { get; set; }
        public string Abbreviation { get; set; }
        public string Country { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
    
}
