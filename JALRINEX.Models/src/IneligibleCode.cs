/*
 * A named ineligible code lookup row with an active flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class IneligibleCode:BaseEntity
    {
        public int Id { get; set; }
        public string IneligibleCodeName { get; set; }
        /// <summary>
        /// CreatedBy and CreatedOn are not nullable, so unset values read 0 and the DateTimeOffset
        /// default.
        /// </summary>
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    }
}
