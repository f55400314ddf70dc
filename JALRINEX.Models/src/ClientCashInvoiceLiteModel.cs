/*
 * Groups the invoices, transactions and cash-invoice rows for one cash application, along with its
 * id and maintenance type.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientCashInvoiceLiteModel
    {
        public IEnumerable<Invoice> Invoices { get; set; }
        public IEnumerable<Transaction> Transactions { get; set; }
        public IEnumerable<ClientCashInvoiceModel> CashInvoices { get; set; }

        public int CashAppId { get; set; }

        public int MaintenanceType { get; set; }
    }
}
