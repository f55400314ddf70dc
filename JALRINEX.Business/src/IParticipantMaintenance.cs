/*
 * Declares participant maintenance: a save, a lookup built per user id, and reads that narrow from
 * participant to client to sub loan, each taking one more id than the one before. Note that the
 * last of these puts clientId before participantId.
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
    public interface IParticipantMaintenance
    {
        ResponseModel Save(ParticipantMaintenanceModel model);
        ParticipantMaintenanceLookupModel GetLookup(int userId);
        IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId);
        ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId, int clientId);
        ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId, int participantId, int subLoanId);
    }
}
