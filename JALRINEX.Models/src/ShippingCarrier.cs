/*
 * Entity for a named shipping carrier. CreatedBy and CreatedOn are non-nullable, so if unset they
 * read 0 and DateTimeOffset.MinValue.
 */
using System;

namespace JALRINEX.Models
{
    public class ShippingCarrier:BaseEntity
    {
        public int Id { get; set; }

        public string Name { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    }
}
