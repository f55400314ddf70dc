/*
 * Describes one verified invoice row with its client, customer, amount, verification date, code
 * and note.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class VerificationDetailListModel
    {
        public int ClientId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Invoice Number")]
        public string InvoiceNumber { get; set; }

        [DisplayName("Invoice Amount")]
        public decimal? InvoiceAmount { get; set; }

        [DisplayName("Date Verified")]
        public DateTimeOffset? DateVerified { get; set; }

        [DisplayName("Code")]
        public int? Code { get; set; }

        [DisplayName("Description/Note")]
        public string Note { get; set; }

        /// <summary>
        /// InvoiceTotalAmount has no display name, and this class does not derive it from
        /// InvoiceAmount.
        /// </summary>
        public decimal? InvoiceTotalAmount { get; set; }
    }
}
