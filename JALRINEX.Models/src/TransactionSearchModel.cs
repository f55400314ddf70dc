/*
 * Holds transaction search criteria together with the result columns. It carries no validation
 * attributes, so any bound values are accepted as they are. Amount bounds and Fees are nullable,
 * while the other amount columns are non-nullable and default to 0.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class TransactionSearchModel
    {

        public int Id { get; set; }

        public int ClientId { get; set; }

        public int TransactionTypeId { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? TransactionDate { get; set; }

        /// <summary>
        /// StartDate and EndDate are DateTime, not DateTimeOffset as in TransactionFilterModel, so
        /// they carry no offset, and values copied between the two models need a conversion.
        /// </summary>
        [DisplayName("Start Date")]
        public DateTime? StartDate { get; set; }

        [DisplayName("End Date")]
        public DateTime? EndDate { get; set; }

        [DisplayName("Dollar Amount From")]
        public decimal? FromAmount { get; set; }

        [DisplayName("To")]
        public decimal? ToAmount { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Transaction Type")]
        public string Type { get; set; }

        [DisplayName("Assignment No")]
        public string TransactionTypeValue { get; set; }

        [DisplayName("AR Amount (T-5)")]
        public decimal ARAmount { get; set; }

        [DisplayName("Discount (T-6)")]
        public decimal Discount { get; set; }

        /// <summary>
        /// Unlike the other amount columns, Fees is nullable and can be null where the others show
        /// 0.
        /// </summary>
        [DisplayName("Fees")]
        public decimal? Fees { get; set; }

        [DisplayName("Collected Amount (T-8)")]
        public decimal CollectedAmount { get; set; }

        [DisplayName("Client Advances (T-9)")]
        public decimal ClientAdvances { get; set; }

        [DisplayName("Write Off (T-17)")]
        public decimal WriteOff { get; set; }

        [DisplayName("Account Receivables (T-10)")]
        public decimal AccountReceivables { get; set; }

        [DisplayName("Funds Employed (T-11)")]
        public decimal FundsEmployed { get; set; }

        [DisplayName("Total Reserves (T-12)")]
        public decimal TotalReserves { get; set; }

        [DisplayName("Remitance Advice (T-13)")]
        public string RemitanceAdvice { get; set; }

        [DisplayName("Notes (T-14)")]
        public string Notes { get; set; }

        [DisplayName("Fee Type (T-15)")]
        public string FeeType { get; set; }

        [DisplayName("Sub Type (T-16)")]
        public string SubType { get; set; }

        /*Archive Transaction Details*/
        [DisplayName("Client Name")]
        public string ClientArchiveName { get; set; }

    }
}
