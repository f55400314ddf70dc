/*
 * Declares participant reads: sub loans for a participant and client pair, and an interest
 * statement that is either returned as a model or exported from the same search model.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;

namespace JALRINEX.Business
{
    public interface IParticipantList
    {
        ResultModel GetSubLoanForParticipant(int ParticipantId, int ClientId);

        ParticipantInterestStatementModel GetParticipantInterestStatementList(ParticipantInterestStatementSearchModel interestsearch);
        ReportExportModel ExportParticipantInterestStatementReport(ParticipantInterestStatementSearchModel interestsearch);
    }
}
