/*
 * Int-keyed Participant repository that adds a sub-loan lookup for a participant and client pair,
 * and an interest statement produced from a search model.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IParticipantListRepository : IRepository<Participant, int>
    {
        System.Collections.Generic.IEnumerable<BaseLookup> GetSubLoanforParticipant(int ParticipantId, int ClientId);

        ParticipantInterestStatementModel GetParticipantInterestStatementList(ParticipantInterestStatementSearchModel interestsearch);
    }
}
