/*
 * A named credit code with an optional line amount, an active flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class CreditCode:BaseEntity
    {
        public int Id { get; set; }
        public string CreditCodeName { get; set; }
        /// <summary>
        /// This is nullable, so a code can exist with no amount set.
        /// </summary>
        public Nullable<decimal> LineAmount { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }

    }
}
