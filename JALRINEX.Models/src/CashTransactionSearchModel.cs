/*
 * Holds the filter values for a cash transaction search. DisplayName gives each field its form
 * label, and a nested DocumentModel is created up front.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CashTransactionSearchModel
    {
        public CashTransactionSearchModel()
        {
            // Date starts at the current local time, so a new form already has it filled, while
            // StartDate and EndDate stay null.
            this.Date = DateTimeOffset.Now;
            // Because DocumentModel is created here, callers can read its members on a new
            // instance without a null check.
            this.DocumentModel = new DocumentModel();
        }

        [DisplayName("Date")]
        public DateTimeOffset? Date { get; set; }

           [DisplayName("Client Name")]
        public int ClientId { get; set; }

           [DisplayName("Customer Name")]
        public string CustomerId { get; set; }

           [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }

           [DisplayName("Check No ")]
        public string CheckNo { get; set; }

           [DisplayName("Invoice No ")]
        public string InvoiceNo { get; set; }

           [DisplayName("PO No ")]
        public string PONo { get; set; }

           [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }

           [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }

        [DisplayName("Amount From")]
        public decimal? FromAmount { get; set; }

           [DisplayName("Amount To")]
        public decimal? ToAmount { get; set; }

        public string reportType { get; set; }

        public bool IsClientApp { get; set; }
        public DocumentModel DocumentModel { get; set; }
    }
}
