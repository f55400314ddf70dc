using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// One row in the list of on-account cash awaiting approval. It holds the amount, how many days
    /// it has sat on account, the client and customer, and the check remittance text. The
    /// constructor creates the remittance document and notes history, so callers can fill them in
    /// without null checks.
    /// </summary>
    public class OnAccountCashApprovalModel : BaseModel
    {
        public OnAccountCashApprovalModel()
        {
            OnAccountCashRemittanceDocument = new DocumentModel();
            NotesHistory = new NotesHistoryModel();
        }
        public int Id { get; set; }
        public int MaintenanceId { get; set; }
        public int CashId { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }
        public int MaintenanceTypeId { get; set; }
        [DisplayName("Client Name (OA-1)")]
        public string ClientName { get; set; }

        /// <summary>
        /// customerId is lower camel case, unlike the other id properties, so code that binds by
        /// name must use this exact spelling.
        /// </summary>
        public int customerId { get; set; }
        [DisplayName("Customer Name (OA-2)")]
        public string CustomerName { get; set; }
        [DisplayName("Customer No (OA-3)")]
        public string CustomerNo { get; set; }
        [DisplayName("Date (OA-4)")]
        public DateTimeOffset Date { get; set; }
        [DisplayName("On Acc Amt (OA-5)")]
        public decimal OnAccountCash { get; set; }
        [DisplayName("Days (OA-7)")]
        public int DaysOnAccount { get; set; }
        [DisplayName("View Check")]
        public string CheckRemittance { get; set; }

        public int ClientId { get; set; }
        [DisplayName("Account Executive (OA-10)")]
        public string AccountExecutive { get; set; }

        public string CashType { get; set; }

        public DocumentModel OnAccountCashRemittanceDocument { get; set; }
        public NotesHistoryModel NotesHistory { get; set; }
    }
}
