/*
 * Holds one row of a cash transaction listing: the date, client and customer identities, check and
 * PO numbers, the check, collateral, discount and collected amounts, the invoice it relates to,
 * and free comments. Nothing is computed here, so every value is whatever the code that fills the
 * row puts in it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CashTransactionListModel
    {
        public CashTransactionListModel()
        {

        }

        /// <summary>
        /// The date is nullable, so a row can carry no date at all; the same is true of InvoiceDate
        /// and of every amount below.
        /// </summary>
        [DisplayName("Date")]
        public DateTimeOffset? Date { get; set; }
        public int ClientId { get; set; }
        [DisplayName("View Document")]
        public string ViewDocument { get; set; }
        public int AccountExeId { get; set; }

        public string CustomerNo { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        /// <summary>
        /// ClientTotal has an empty display name, so any label drawn from its metadata comes out
        /// blank.
        /// </summary>
        [DisplayName("")]
        public string ClientTotal { get; set; }
        
        [DisplayName("Check No")]
        public string CheckNo { get; set; }
        
        [DisplayName("PO Number")]
        public string PONumber { get; set; }

        [DisplayName("Check Amount")]
        public decimal? CheckAmount { get; set; }
        [DisplayName("Collateral Amount")]
        public decimal? CollateralAmount { get; set; }
        [DisplayName("Discount")]
        public decimal? Discounts { get; set; }
        [DisplayName("Collected Amount")]
        public decimal? CollectedAmount { get; set; }
        [DisplayName("Account Executive")]
        public string AccountExecutive { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }
        public string Comments { get; set; }
        public int ClientCashId { get; set; }
        public int Sort { get; set; }
  }
}
