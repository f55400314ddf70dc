/*
 * Password change form for a user, in which only NewPassword and ConfirmPassword carry validation.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class UserPasswordModel : BaseModel
    {
        public int Id { get; set; }
        public bool IsSelect { get; set; }

        [DisplayName("User Name")]
        public string Name { get; set; }
        [DisplayName("Email")]
        public string Email { get; set; }
        [DisplayName("User Id")]
        public string Username { get; set; }
        [DisplayName("Password")]
        public string Password { get; set; }
        public string OldPassword { get; set; }
        /// <summary>
        /// The pattern needs exactly 16 characters other than newlines, so 15 or 17 characters
        /// fail, and an empty value is left to Required.
        /// </summary>
        [Required]
        [DisplayName("New Password")]
        [DataType(DataType.Password)]
        [RegularExpression("^.{16}$", ErrorMessage = "The password should be 16 characters in length.")]
        public string NewPassword { get; set; }
        /// <summary>
        /// Compare fails unless this value exactly equals NewPassword.
        /// </summary>
        [Required]
        [DisplayName("Confirm Password")]
        [Compare("NewPassword", ErrorMessage = "Password mismatch")]
        public string ConfirmPassword { get; set; }
    }
}
