/*
 * Declares saving, transaction-number lookup and deletion for ClientMaintenance records keyed by
 * int. Nine settable repository properties expose workflow, document, invoice, eligibility,
 * transaction, cash, on-account cash, estimated fee and notes history collaborators, which the
 * caller assigns.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientMaintenanceRepository : IRepository<ClientMaintenance, int>
    {
        IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        IDocumentRepository DocumentRepository { get; set; }
        IInvoiceRepository InvoiceRepository { get; set; }
        IClientEligibilityRepository ClientEligibilityRepository { get; set; }
        ITransactionReportRepository TransactionRepository { get; set; }
        IClientCashRepository ClientCashRepository { get; set; }
        IClientOnAccountCashRepository ClientOnAccountCashRepository { get; set; }
        IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        INotesHistoryRepository NotesHistoryRepository { get; set; }

        int Save(ClientMaintenanceSetupModel model);
        /// <summary>
        /// Returns the transaction number as a string, keyed only by client id.
        /// </summary>
        string GetTransactionNo(int clientId);
        int DeleteClientMaintenance(ClientFundDeleteModel clientFundDelete);
    }
}
