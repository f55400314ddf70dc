/*
 * Carries the open discount report. OpenDiscountSearchModel holds the client, customer, executive,
 * invoice number and as-of date filters. OpenDiscountReportListModel is one invoice row with its
 * amount split into age buckets and a balance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OpenDiscountReportListModel
    {
        public int CustomerId { get; set; }
        public int InvoiceId { get; set; }
        public int ClientId { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }
        [DisplayName("Due Date")]
        public DateTimeOffset? DueDate { get; set; }
        /// <summary>
        /// The buckets are non-nullable decimals, so an empty bucket reads 0; Subtotal is stored
        /// rather than summed here and is shown under the heading Balance.
        /// </summary>
        [DisplayName("Current")]
        public decimal Current_ { get; set; }
        [DisplayName("1-30")]
        public decimal Days_1_30 { get; set; }
        [DisplayName("31-60")]
        public decimal Days_31_60 { get; set; }
        [DisplayName("61-90")]
        public decimal Days_61_90 { get; set; }
        [DisplayName("91-120")]
        public decimal Days_91_120 { get; set; }
        [DisplayName("120+")]
        public decimal Days_above120 { get; set; }
        [DisplayName("Balance")]
        public decimal Subtotal { get; set; }
    }
    public class OpenDiscountSearchModel
    {
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        [DisplayName("Customer Name")]
        public int CustomerId { get; set; }
        [DisplayName("Account Executive")]
        public int AccountExecutiveId { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }
        /// <summary>
        /// AsOfDate is a nullable DateTime without an offset, unlike the DateTimeOffset dates on
        /// the row, and it stays null until a date is chosen.
        /// </summary>
        [DisplayName("As of Date")]
        public DateTime? AsOfDate { get; set; }
        public string ReportType { get; set; }
        public bool GetLookUps { get; set; }
    }
}
