/*
 * Input for an on-account cash screen, with client and customer selection, a report type, a
 * remittance document and notes history.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class OnAccountCashLiteModel
    {
        public OnAccountCashLiteModel()
        {
            // Date defaults to now and both nested models are created up front, so a new instance
            // starts with neither of them null.
            this.Date = DateTimeOffset.Now;
            this.OnAccountCashRemittanceDocument = new DocumentModel();
            this.NotesHistory = new NotesHistoryModel();
        }
        public DateTimeOffset Date { get; set; }

        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        public string reportType { get; set; }

        public DocumentModel OnAccountCashRemittanceDocument { get; set; }
        public NotesHistoryModel NotesHistory { get; set; }
    }
}
