/*
 * Entity row for one charge back code string, with audit fields. IsActive is a plain bool here,
 * unlike the nullable int flag on ChargebackType.
 */
namespace JALRINEX.Models
{
    using System;

    public class ChargeBackCodes: BaseEntity
    {
        public int Id { get; set; }
        public string ChargeBackCode { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    }
}
