/*
 * Holds one contact's type, id, name and email for a client, and carries no validation attributes
 * of its own.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ContactEmailSetupModel : BaseModel
    {
        public string ContactType { get; set; }
        public int ContactId { get; set; }
        public int ClientId { get; set; }
        public string ContactName { get; set; }
        public string ContactEmail { get; set; }
    }
}
