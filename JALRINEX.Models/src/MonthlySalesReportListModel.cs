/*
 * Flat export row for a monthly sales report: client, assignment, customer numbers, customer
 * address and phone, invoice number and dates, terms, PO, and gross and invoice amounts.
 */
using System;

namespace JALRINEX.Models
{
    public class MonthlySalesReportListModel
    {
        public string ClientName { get; set; }
        public DateTime? AssignmentPostingDate { get; set; }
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
        public DateTime? InvoiceDate { get; set; }
        public DateTime? InvoiceDueDate { get; set; }
        public string TermsType { get; set; }
        public string PONumber { get; set; }
        public decimal? GrossAmount { get; set; }
        public decimal? InvoiceAmount { get; set; }
        /// <summary>
        /// Surcharge and CreditInsured are strings here, while CustomerCreditInsurance holds them
        /// as bools, so code filling this row must convert the values to text.
        /// </summary>
        public string Surcharge { get; set; }
        public string CreditInsured { get; set; }
    }
}
