/*
 * Session state for an MFA sign-in: user id and name, email, a unique id, an expiry time, a
 * barcode, and the IsMFAValidation, IsValidated and IsOTP flags.
 */
using System;

namespace JALRINEX.Models
{
    public class MFASessionModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UniqueId { get; set; }

        public string Email { get; set; }
        public bool IsMFAValidation { get; set; }
        public DateTimeOffset expiredTime { get; set; }
        public string Barcode { get; set; }
        public bool IsValidated { get; set; }
        public bool IsOTP { get; set; }
    }
}
