/*
 * Entity record linking an optional audit header id to a property name, with an optional creator
 * id and creation time.
 */
using System;

namespace JALRINEX.Models
{
    public class AuditDetail : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> AuditHeaderId { get; set; }
        public string PropertyName { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<DateTimeOffset> CreatedOn { get; set; }
    }
}
