/*
 * Lookup entity naming one charge back type, with audit fields. IsActive is a nullable int, so a
 * row can carry no active flag at all.
 */
namespace JALRINEX.Models
{
    using System;

    public class ChargebackType: BaseEntity
    {
        public int Id { get; set; }
        public string ChargeBackTypeName { get; set; }
        public Nullable<int> IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}
