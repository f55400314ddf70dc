/*
 * Saves a batch of participant contacts in one call and lists the contacts of one participant.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IParticipantContactRepository
    {
        void Save(IEnumerable<ParticipantContact> participantContactlist);
        IEnumerable<ParticipantContact> GetParticipantContactList(int participantId);
    }
}
