/*
 * Stores a user's multi-factor record: a unique id, whether it is validated, whether OTP
 * authentication is used, and who created or last changed it and when.
 */
using System;

namespace JALRINEX.Models
{
    public class UserMFADetail : BaseEntity
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string UniqueId { get; set; }
        public bool IsValidated { get; set; }
        public int? CreatedBy { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTimeOffset? ModifiedOn { get; set; }
        public bool IsOtpAuth { get; set; }
    }
}
