/*
 * Entity record holding an optional screen id, an entity name and a virtual Screen reference.
 */
using System;

namespace JALRINEX.Models
{
    public class AuditHeader : BaseEntity
    {
        public int Id { get; set; }

        public Nullable<long> ScreenId { get; set; }

        public string EntityName { get; set; }

        public virtual Screen Screen { get; set; }
    }
}
