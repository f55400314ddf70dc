/*
 * Result row for customer statement invoice data. Unlike CustomerStatementInvoiceModel, its
 * InvoiceAmount is non-nullable, and it adds ClientId and InvoiceDueDate.
 */
using System;

namespace JALRINEX.Models
{
    public class JALRINEX_SP_GetCustomerStatementInvoiceData_Result : BaseEntity
    {
        public string ClientName { get; set; }
        public int ClientId { get; set; }
        public string PONumber { get; set; }
        public decimal InvoiceAmount { get; set; }
        public DateTimeOffset? InvoiceDate { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTimeOffset? InvoiceDueDate { get; set; }
    }
}
