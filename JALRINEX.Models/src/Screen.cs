/*
 * Entity for a screen with a name, a URL, an audit-trail flag and an optional parent screen id of
 * the same long type as Id, owning a collection of audit headers.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class Screen : BaseEntity
    {
        public Screen()
        {
            // Starting empty makes AuditHeaders usable right after construction.
            this.AuditHeaders = new HashSet<AuditHeader>();
        }
    
        public long Id { get; set; }
        public string ScreenName { get; set; }
        public string URL { get; set; }
        public Nullable<long> ParentScreenId { get; set; }
        public bool IsAuditTrail { get; set; }
    
        public virtual ICollection<AuditHeader> AuditHeaders { get; set; }
    }
}
