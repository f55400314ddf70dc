/*
 * Holds approval notes, two charge type filters and participant approval. The constructor creates
 * ParticipantApproval so it is never null on a new instance.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OtherApprovalModel : BaseModel
    {
        public OtherApprovalModel()
        {
            ParticipantApproval = new ParticipantApprovalModel();
        }

        [DisplayName("Notes")]
        public string Notes { get; set; }
        [DisplayName("Notes")]
        public string NotesString { get; set; }

        public int FilterChargeTypeId { get; set; }
        public int FilterSecondChargeTypeId { get; set; }

        public ParticipantApprovalModel ParticipantApproval { get; set; }
    }
}
