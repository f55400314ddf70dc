/*
 * Holds one contact row of a participant: the contact's key, the owning participant's key, and the
 * contact fields, each field labelled through a DisplayName attribute.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// One contact of a participant; participantContactId is the entity's Id.
    /// </summary>
    public class ParticipantContactModel : BaseModel
    {
        public int participantContactId { get; set; }
        public int participantId { get; set; }

        [DisplayName("Contact Name")]
        public string ContactName { get; set; }

        [DisplayName("Title")]
        public string ContactTitle { get; set; }

        [DisplayName("Phone")]
        public string ContactPhone { get; set; }

        [DisplayName("Ext")]
        public string Ext { get; set; }

        [DisplayName("Fax")]
        public string ContactFax { get; set; }

        [DisplayName("Email")]
        public string ContactEmail { get; set; }

        /// <summary>
        /// A plain bool, so a contact built without setting it defaults to false, meaning no
        /// e-mail.
        /// </summary>
        [DisplayName("Send Email")]
        public bool IsEmail { get; set; }
    }
}
