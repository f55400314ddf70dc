/*
 * Holds one participant's loan balance for one client, and the balance may be null.
 */
namespace JALRINEX.Models
{
    public class ParticipantLoanBalancesModel
    {
        public int ParticipantId { get; set; }
        public int ClientId { get; set; }
        public decimal? ParticipantLoanBalance { get; set; }
    }
}
