/*
 * Holds one customer contact. Name, title and phone are required, and phone and fax must follow
 * the 123-123-1234 pattern. Email has a format rule but is optional, because RegularExpression
 * treats null or empty input as valid; the fax works the same way. CustomerId is nullable, while
 * CustomerClientId is always an int.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerContactModel : BaseModel
    {
        public int Id { get; set; }

        public int CustomerClientId { get; set; }

        public int? CustomerId { get; set; }

        [Required(ErrorMessage = "Please Enter Contact Name")]
        [DisplayName("Contact Name(CR-26)")]
        public string ContactName { get; set; }

        [Required(ErrorMessage = "Please Enter Contact Title")]
        [DisplayName("Contact Title(CR-27)")]
        public string ContactTitle { get; set; }

        [Required(ErrorMessage = "Please Enter Contact Phone")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Phone Number eg : 123-123-1234")]
        [DisplayName("Phone (CR-28)")]
        public string Phone { get; set; }

        /// <summary>
        /// Ext. and the nullable CountryCode have no format rule, so any text or a missing code is
        /// accepted.
        /// </summary>
        [DisplayName("Ext.(CR-29)")]
        public string Ext { get; set; }

        [DisplayName("Country Code(CR-30)")]
        public int? CountryCode { get; set; }

        [DisplayName("Contact Fax(CR-32)")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Fax Number eg : 123-123-1234")]
        public string ContactFax { get; set; }

        [RegularExpression(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", ErrorMessage = "Please Enter Valid Email Address")]
        [DisplayName("Contact Email (CR-33)")]
        public string Email { get; set; }

        /// <summary>
        /// IsEmail is the bool that is bound and stored; IsEmailToDisplay is a separate string that
        /// this class never keeps in step with it.
        /// </summary>
        [DisplayName("Is Selected For Email")]
        public bool IsEmail { get; set; }

        public string IsEmailToDisplay { get; set; }
    }
}
