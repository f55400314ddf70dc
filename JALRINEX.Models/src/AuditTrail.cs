/*
 * Entity record of one audited change, holding old and new values as strings, an int action code,
 * the user, the time, an IP address and optional client and customer ids; its Id is long.
 */
using System;

namespace JALRINEX.Models
{
    public class AuditTrail : BaseEntity
    {
        public long Id { get; set; }
        public int AuditDetailId { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> CustomerClientId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public int AuditHeaderIdValue { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
        public int Action { get; set; }
        public int UserId { get; set; }
        public DateTimeOffset ActionDate { get; set; }
        public string IpAddress { get; set; }
    }
}
