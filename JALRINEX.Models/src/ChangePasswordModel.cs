/*
 * Binds a password-change form and validates it: attributes require all three passwords, fix the
 * new one at exactly 16 characters and make the confirmation match it, while Validate adds the
 * cross-field rule that the new password must differ from the old.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ChangePasswordModel:IValidatableObject
    {
        public int Id { get; set; }
        public string LoginName { get; set; }

        [Required]
        [DisplayName("Old Password")]
        public string OldPassword { get; set; }

        [Required]
        [DisplayName("New Password")]
        [DataType(DataType.Password)]
        [RegularExpression("^.{16}$", ErrorMessage = "The password should be 16 characters in length.")]
        public string NewPassword { get; set; }

        [Required]
        [DisplayName("Confirm Password")]
        [Compare("NewPassword", ErrorMessage = "Password mismatch")]
        public string ConfirmPassword { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var errors = new List<ValidationResult>();

            // Plain case-sensitive string equality, so "Secret" and "secret" count as different
            // passwords.
            if (OldPassword == NewPassword)
            {
                errors.Add(new ValidationResult("Old Password and New Password should be different."));
            }

            return errors;
        }
    }
}
