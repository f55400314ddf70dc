/*
 * Invoice row for a balance screen. It carries ids, document type, invoice number, dates and net
 * amount, plus amounts split into aging buckets from Current through 120+ and a subtotal.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class BalanceScreenInvoiceViewModel
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public int clientId { get; set; }
        public Nullable<int> AssignmentId { get; set; }
        [DisplayName("Document Type")]
        public Nullable<int> DocumentType { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }
        [DisplayName("Invoice Date")]
        public Nullable<DateTimeOffset> InvoiceDate { get; set; }
        [DisplayName("Invoice Due Date")]
        public Nullable<DateTimeOffset> InvoiceDueDate { get; set; }
        [DisplayName("Net Amount")]
        public Nullable<decimal> InvoiceAmount { get; set; }
        [DisplayName("Reason Code")]
        public string ReasonCode { get; set; }
        /// <summary>
        /// Each bucket is a non-nullable decimal, so a bucket with no amount reads as 0, not null.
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
        [DisplayName("Sub Total")]
        public decimal Subtotal { get; set; }
        /// <summary>
        /// GrossAmount and PaidDate have no DisplayName, so any caption taken from these attributes
        /// falls back to the property name.
        /// </summary>
        public decimal GrossAmount { get; set; }
        public Nullable<DateTimeOffset> PaidDate { get; set; }

    }
}
