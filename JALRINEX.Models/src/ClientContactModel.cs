/*
 * Holds an editable client contact whose rules are declared only as DataAnnotations attributes.
 * Required fails on null or empty input, and DisplayName supplies each field's label. MiddleName
 * is the only name field that may stay blank.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientContactModel : BaseModel
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        [Required(ErrorMessage = "Please Enter First Name.")]
        [DisplayName("First Name (CC-1)")]
        public string FirstName { get; set; }

        [DisplayName("Middle Name (CC-2)")]
        public string MiddleName { get; set; }

        [Required(ErrorMessage = "Please Enter Last Name.")]
        [DisplayName("Last Name  (CC-3)")]
        public string LastName { get; set; }

        [Required(ErrorMessage = "Please Enter Title.")]
        [DisplayName("Title (CC-4)")]
        public string Title { get; set; }

        /// <summary>
        /// The pattern needs exactly three digits, a dash, three digits, a dash and four digits;
        /// "123-123-1234" passes, while "1231231234" and "(123) 123-1234" fail.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Phone.")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Phone Number eg : 123-123-1234")]
        [DisplayName("Phone (CC-5)")]
        public string Phone { get; set; }

        [Required(ErrorMessage = "Please Enter Email.")]
        [RegularExpression(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", ErrorMessage = "Please Enter Valid Email Address")]
        [DisplayName("Email (CC-6)")]
        public string Email { get; set; }
    }
}
