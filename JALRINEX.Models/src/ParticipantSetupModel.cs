using System.Collections.Generic;

namespace JALRINEX.Models
{
    /// <summary>
    /// Participant setup screen: the participant and its contacts, saved together.
    /// </summary>
    public class ParticipantSetupModel : BaseModel
    {
        public int participantId { get; set; }
        public ParticipantModel Participant { get; set; }
        public List<ParticipantContactModel> participantContactList { get; set; }
    }
}
