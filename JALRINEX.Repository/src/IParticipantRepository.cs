/*
 * Int-keyed Participant repository for participant records and their links to clients and
 * sub-loans. Besides save and fetch by id, it offers lists, lookups and an export list. It also
 * gives sub-loan lists filtered by loan type and client type, detail by participant and sub-loan
 * setup id, and status for a participant alone or for a participant with a client.
 */
using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    public interface IParticipantRepository : IRepository<Participant, int>
    {
        int Save(Participant participant);

        Participant GetParticipantById(int participantId);

        IEnumerable<BaseLookup> GetParticipantLookup();

        IEnumerable<ParticipantListModel> GetParticipantList();

        IEnumerable<ParticipantListModel> GetClientforParticipant(int participantId);

        IEnumerable<ParticipantListModel> GetParticipantSubLoan();

        IEnumerable<ParticipantListModel> GetFilteredParticipantSubLoan(int loanType, int clientType);

        IEnumerable<BaseLookup> GetParticipantbyClientSubloanLookup(int clientId);

        ParticipantInformationModel GetDetailById(int participantId, int subloanSetUpId);

        ParticipantStatusSetupModel GetParticipantStatusforClient(int participantId, int clientId);

        ParticipantStatusLiteModel GetParticipantStatus(int participantId);

        /// <summary>
        /// Checks a name together with an id, not the name alone.
        /// </summary>
        bool IsParticipantNamePresent(int id, string name);

        IEnumerable<ParticipantListModel> GetParticipantListForExport();

        IEnumerable<BaseLookup> GetParticipantListLookup();
    }
}
