/*
 * Base for approval grid rows: an Id, a Select checkbox flag and a nested ApprovalModel. The Phase
 * III variant adds a completion time and an underwriter name.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ApprovalBaseModel
    {
        public ApprovalBaseModel()
        {
            ApprovalLite = new ApprovalModel();
            IsSelect = false;
        }

        public int Id { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public ApprovalModel ApprovalLite { get; set; }
    }
    public class ApprovalPhaseIIIModel : ApprovalBaseModel
    {
        public DateTimeOffset? PhaseIIICompleted { get; set; }


        public string Underwriter { get; set; }
    }

}//Approval Models
