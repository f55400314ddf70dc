/*
 * Carries a client user's name, email and login id, plus old, new and confirm password fields for
 * a password change, on top of BaseModel.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace JALRINEX.Models
{
    public class ClientLoginModel : BaseModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public bool IsSelect { get; set; }
        public string ClientName { get; set; }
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
        /// The pattern ^.{16}$ accepts exactly 16 characters of any kind except a newline, so 15 or
        /// 17 fail.
        /// </summary>
        [Required]
        [DisplayName("New Password")]
        [DataType(DataType.Password)]
        [RegularExpression(@"^.{16}$", ErrorMessage = "The password should be 16 characters in length.")]
        public string NewPassword { get; set; }
        /// <summary>
        /// Compare fails unless this value equals NewPassword exactly.
        /// </summary>
        [Required]
        [DisplayName("Confirm Password")]
        [Compare("NewPassword", ErrorMessage = "Password mismatch")]
        public string ConfirmPassword { get; set; }
    }
}
