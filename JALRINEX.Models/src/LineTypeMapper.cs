/*
 * Pairs a credit code string with an optional credit limit amount, plus an active flag and the
 * same nullable created and modified audit fields.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class LineTypeMapper : BaseEntity
    {
        public int Id { get; set; }
        public string CreditCode { get; set; }
        public Nullable<decimal> CreditLimit { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}
