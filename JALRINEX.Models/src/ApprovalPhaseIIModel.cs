/*
 * Holds one row of phase II approval data on top of ApprovalBaseModel: client name, completion
 * time, phone, email, status and underwriter, each with a display label that ends in a code in
 * parentheses.
 */
namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel;

    public class ApprovalPhaseIIModel : ApprovalBaseModel
    {
        [DisplayName("Client Name(HB-1)")]
        public string ClientName { get; set; }

        /// <summary>
        /// Nullable, so a row with no phase II completion time carries null here.
        /// </summary>
        [DisplayName("Phase 2 Completed(HB-2)")]
        public DateTimeOffset? PhaseIICompleted { get; set; }

        [DisplayName("Phone(HB-3)")]
        public string PhoneNumber { get; set; }

        [DisplayName("Email(HB-4)")]
        public string Email { get; set; }

        [DisplayName("Status(HB-5)")]
        public string Status { get; set; }

        [DisplayName("Underwriter(HB-6)")]
        public string Underwriter { get; set; }

    }
}
