/*
 * Contact person for a participant, with title, phone, extension, fax, email, an email flag, audit
 * fields and an active flag.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantContact : BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// ParticipantId is a plain int with no matching reference here, so it reads 0 when not
        /// assigned.
        /// </summary>
        public int ParticipantId { get; set; }
        public string ContactName { get; set; }
        public string ContactTitle { get; set; }
        public string ContactPhone { get; set; }
        public string Ext { get; set; }
        public string ContactFax { get; set; }
        public string ContactEmail { get; set; }
        public bool IsEmail { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    }
}
