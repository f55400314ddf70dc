/*
 * Int-keyed ParticipantMaintenance repository that saves a maintenance setup and returns an int.
 * It offers lookups for a participant's clients, a client's transaction number, and a participant
 * number with sub-loan name. The workflow, document, invoice, transaction and estimated fee
 * repositories are settable properties on the instance.
 */
using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    public interface IParticipantMaintenanceRepository : IRepository<ParticipantMaintenance, int>
    {
        IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        IDocumentRepository DocumentRepository { get; set; }
        IInvoiceRepository InvoiceRepository { get; set; }
        ITransactionReportRepository TransactionRepository { get; set; }
        IParticipantEstimatedFeeRepository ParticipantEstimatedFeeRepository { get; set; }

        int Save(ParticipantMaintenanceSetupModel model);
        IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId);
        string GetTransactionNo(int clientId);
        ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId, int participantId, int subLoanId);
    }
}
