/*
 * Two display row models for surcharge reports. The full row has sales, discount, risk, credit
 * approval and both surcharge percentages and amounts; the lite row has gross sales and the client
 * surcharge amount only. DisplayName attributes supply the column labels, and the two rows label
 * the same SurchargeDate property differently.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class SurchageReportListModel
    {
        public int? ClientId { get; set; }
        [DisplayName("ClientName")]
        public string ClientName { get; set; }
        public int? CustomerId { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Statement Date")]
        public DateTimeOffset SurchargeDate { get; set; }
        [DisplayName("Gross Sales")]
        public decimal? GrossAmount { get; set; }
        [DisplayName("Discount Amt.")]
        public decimal? DiscountAmount { get; set; }
        [DisplayName("Net Sales")]
        public decimal? NetAmount { get; set; }
        [DisplayName("Client Risk")]
        public decimal ClientRisk { get; set; }
        [DisplayName("Credit Approved")]
        public decimal CreditApproval { get; set; }
        [DisplayName("JALRINEX Surcharge %")]
        public decimal? CustomerSurchargePercentage { get; set; }
        [DisplayName("Surcharge Amount")]
        public decimal CustomerSurchargeAmount { get; set; }
        [DisplayName("Client Surcharge %")]
        public decimal? ClientSurchargePercentage { get; set; }
        /// <summary>
        /// Shares its label with CustomerSurchargeAmount, so tell the two columns apart by property
        /// name.
        /// </summary>
        [DisplayName("Surcharge Amount")]
        public decimal ClientSurchargeAmount { get; set; }
    }
    public class SurchageReportLiteListModel
    {
        public int? ClientId { get; set; }
        [DisplayName("ClientName")]
        public string ClientName { get; set; }
        public int? CustomerId { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        /// <summary>
        /// Labeled "As Of Date" here but "Statement Date" in the full row.
        /// </summary>
        [DisplayName("As Of Date")]
        public DateTimeOffset SurchargeDate { get; set; }
        [DisplayName("Gross Sales")]
        public decimal? GrossAmount { get; set; }
        [DisplayName("Surcharge Amount")]
        public decimal ClientSurchargeAmount { get; set; }
    }
}
