/*
 * Flat invoice line for a customer statement. All dates and amounts are nullable, and the client
 * name and total receivable are carried on each row.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerStatementInvoiceModel
    {
        public DateTimeOffset? InvoiceDate { get; set; }
        public string InvoiceNumber { get; set; }
        public string PONumber { get; set; }
        public DateTimeOffset? DueDate { get; set; }
        public decimal? InvoiceAmount { get; set; }
        public string ClientName { get; set; }
        public decimal? TotalARAmount { get; set; }
    }
}
