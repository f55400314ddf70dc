/*
 * Declares participant setup: one save, reads of a participant, its contacts and its status by id,
 * and participant and sub loan lists, both unfiltered and filtered. Exports are keyed by a report
 * type string. GetFilteredParticipantSubLoan and ExportParticipantFilteredListReport take the same
 * loanType and clientType pair, so an export can be made with the filter just used for the list.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Data.Entity;
using System.Transactions;

namespace JALRINEX.Business
{
    public interface IParticipantSetup
    {
        ResponseModel Save(ParticipantSetupModel ParticipantSetupModel);
        ParticipantModel GetParticipantById(int participantId);
        IEnumerable<ParticipantContactModel> GetParticipantContactList(int participantId);

        IEnumerable<BaseLookup> GetParticipantLookup();

        IEnumerable<ParticipantListModel> GetParticipantList();
        IEnumerable<ParticipantListModel> GetClientforParticipant(int participantId);
        IEnumerable<ParticipantListModel> GetParticipantSubLoan();
        IEnumerable<BaseLookup> GetParticipantbyClientSubloanLookup(int clientId);
        /// <summary>
        /// Needs a sub loan setup id as well as the participant id, unlike GetParticipantById.
        /// </summary>
        ParticipantInformationModel GetParticipantInfoById(int participantId, int subloanSetUpId);
        IEnumerable<ParticipantListModel> GetFilteredParticipantSubLoan(int loanType, int clientType);
        ParticipantStatusSetupModel GetParticipantStatusforClient(int participantId, int clientId);
        ParticipantStatusLiteModel GetParticipantStatus(int participantId);

        ReportExportModel ExportParticipantListReport(string reportType);
        ReportExportModel ExportParticipantFilteredListReport(int loanType, int clientType, string reportType);
    }
}
