/*
 * Carries one participant's key with its name, DBA and address fields, each string labelled
 * through a DisplayName attribute for display.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Participant details of the participant setup screen; participantId is the entity's Id.
    /// </summary>
    public class ParticipantModel : BaseModel
    {
        /// <summary>
        /// An int that defaults to 0 when the model is built without setting it.
        /// </summary>
        public int participantId { get; set; }

        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }

        [DisplayName("Participant DBA")]
        public string ParticipantDBA { get; set; }

        [DisplayName("Address")]
        public string Address { get; set; }

        [DisplayName("City")]
        public string City { get; set; }

        [DisplayName("State")]
        public string State { get; set; }

        [DisplayName("Zip")]
        public string Zip { get; set; }

        [DisplayName("Website")]
        public string Website { get; set; }
    }
}
