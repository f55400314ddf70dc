/*
 * Login form input; Required rejects a blank user name or password, and no length or format rule
 * applies.
 */
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class LoginModel
    {
        [Required]
        [Display(Name = "User Name")]
        public string LoginName { get; set; }

        [Required]
        [Display(Name = "Password")]
        public string Password { get; set; }
    }
}
