/*
 * Holds one client contact as a flat row with no validation attributes. The contact's permission
 * flags IsEmail, IsClientLogin and IsCreditEmail are strings, not bools, and are labelled "Funding
 * Email", "Online Access" and "Credit Email". IsSelect is the only bool, labelled "Select".
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientContactLiteModel
    {
        public int Id { get; set; }

        public int ContactId { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string Title { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        [DisplayName("Funding Email")]
        public string IsEmail { get; set; }

        [DisplayName("Online Access")]
        public string IsClientLogin { get; set; }

        public string Status { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public string SSN { get; set; }

        [DisplayName("Credit Email")]
        public string IsCreditEmail { get; set; }
    }
}
