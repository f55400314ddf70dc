/*
 * Record pairing a client id with a nullable active flag for OTP verification.
 */
namespace JALRINEX.Models
{
    public class OTPVerificationClient : BaseEntity
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public bool? IsActive { get; set; }
    }
}
