/*
 * Per-client participant amounts (funds employed, estimated fees and net outstanding), plus a
 * container grouping a client name, a combined AR figure, a list of per-client rows, one single
 * row and the full status setup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ParticipantStatusModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }

        [DisplayName("Funds Employed")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding")]
        public decimal? NetOutstanding { get; set; }

    }

    public class ParticipantStatusLiteModel
    {
        /// <summary>
        /// Creates the three single nested models so they start non-null; the ParticipantStatus
        /// list is not set and stays null until assigned.
        /// </summary>
        public ParticipantStatusLiteModel()
        {
            ParticipantStatusData = new ParticipantStatusModel();
            CombinedStatus = new ParticipantStatusARModel();
            ClientParticipantStatus = new ParticipantStatusSetupModel();
        }
        public string ClientName { get; set; }
        public ParticipantStatusARModel CombinedStatus { get; set; }
        public IEnumerable<ParticipantStatusModel> ParticipantStatus { get; set; }
        public ParticipantStatusModel ParticipantStatusData { get; set; }
        public ParticipantStatusSetupModel ClientParticipantStatus { get; set; }
    }

}
