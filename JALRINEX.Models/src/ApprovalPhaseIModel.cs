namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel;

    public class ApprovalPhaseIModel : ApprovalBaseModel
    {
        public ApprovalPhaseIModel()
        {
            // IsSelect is not declared in this class, so it is inherited; the constructor starts
            // every new row unselected.
            IsSelect = false;
        }

        [DisplayName("Client Name(HA-1)")]
        public string ClientName { get; set; }

        [DisplayName("Phase I Completed(HA-2)")]
        public DateTimeOffset? PhaseICompleted { get; set; }

        [DisplayName("Phone(HA-3)")]
        public string PhoneNumber { get; set; }

        [DisplayName("Email(HA-4)")]
        public string Email { get; set; }

    }
}
