/*
 * One row in the list of non-factored cash awaiting approval. It holds the client, customer, date,
 * amount, invoice and executive. IsSelect marks whether the row is picked, and CheckRemittance
 * holds the text for a check remittance column.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class NonFactoredCashApprovalModel : BaseModel
    {
        public int Id { get; set; }
        public int MaintenanceId { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Client Name (OA-1)")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name (OA-2)")]
        public string CustomerName { get; set; }
        [DisplayName("Customer No. (OA-3)")]
        public string CustomerNo { get; set; }
        [DisplayName("Date (OA-4)")]
        public DateTimeOffset Date { get; set; }
        [DisplayName("Non Factored Amount")]
        public decimal NonFactoredAmount { get; set; }
        [DisplayName("Non Factored Invoice No. (OA-9)")]
        public string NonFactoredInvoice { get; set; }
        [DisplayName("Account Executive (OA-10)")]
        public string AccountExecutive { get; set; }

        [DisplayName("Check Remittance")]
        public string CheckRemittance { get; set; }
    }
}
