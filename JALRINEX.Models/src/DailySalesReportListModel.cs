/*
 * Row of the daily sales report. It holds the client and assignment posting, the customer's
 * numbers, name, address and phone, and the invoice's number, dates, terms, PO, amounts, surcharge
 * and credit-insured values.
 */
using System;
namespace JALRINEX.Models
{
    public class DailySalesReportListModel
    {
        public string ClientName { get; set; }
        /// <summary>
        /// Dates here are nullable DateTime, not DateTimeOffset as in the entities, so they carry
        /// no offset.
        /// </summary>
        public Nullable<DateTime> AssignmentPostingDate { get; set; }
        public string AssignmentNumber { get; set; }
        public string JALRINEXCustomerNumber { get; set; }
        public string RefactoredCustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string PhoneNumber { get; set; }        
        public string InvoiceNumber { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        public Nullable<DateTime> InvoiceDueDate { get; set; }
        public string TermsType { get; set; }
        public string PONumber { get; set; }
        public Nullable<decimal> GrossAmount { get; set; }
        public Nullable<decimal> InvoiceAmount { get; set; }
        /// <summary>
        /// Surcharge and CreditInsured are strings, so they arrive as display text rather than
        /// numbers or flags.
        /// </summary>
        public string Surcharge { get; set; }
        public string CreditInsured { get; set; }
    }

}
