/*
 * Holds one T01 report row as typed data. It carries a transaction date, client, participant and
 * sub loan identifiers, a type and assignment value, and collateral, discount, fee, collection,
 * advance and write-off amounts. It also holds totals for collateral, funds employed and reserves,
 * plus the fee type and sub type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ERS_T01ReportListModel
    {
        public int Id { get; set; }
        [DisplayName("Date ")]
        public DateTimeOffset? TransactionDate { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }
        [DisplayName("Sub Loan")]
        public string SubLoanNo { get; set; }
        [DisplayName("Type")]
        public string Type { get; set; }
        [DisplayName("Assignment No")]
        public string TransactionTypeValue { get; set; }
        /// <summary>
        /// Every amount is a non-nullable decimal, unlike the nullable amounts in
        /// ERS_C01ReportListModel. A missing value therefore reads as 0 and cannot be told apart
        /// from a real zero.
        /// </summary>
        [DisplayName("Collateral Amount")]
        public decimal CollateralAmount { get; set; }
        [DisplayName("Discounts")]
        public decimal Discount { get; set; }
        [DisplayName("Fees")]
        public decimal Fees { get; set; }
        [DisplayName("Collected Amount")]
        public decimal CollectedAmount { get; set; }
        [DisplayName("Client Advances")]
        public decimal ClientAdvances { get; set; }
        [DisplayName("Write Off")]
        public decimal WriteOff { get; set; }
        [DisplayName("Total Collateral")]
        public decimal TotalCollateral { get; set; }
        [DisplayName("Funds Employed")]
        public decimal FundsEmployed { get; set; }
        [DisplayName("Total Reserves")]
        public decimal TotalReserves { get; set; }

        /// <summary>
        /// RemitanceAdvice appears only here, not in ERS_T01ExportReportModel.
        /// </summary>
        [DisplayName("Remitance Advice")]
        public string RemitanceAdvice { get; set; }

        [DisplayName("Fee Type")]
        public string FeeType { get; set; }
        [DisplayName("Sub Type")]
        public string SubType { get; set; }

    }
}
