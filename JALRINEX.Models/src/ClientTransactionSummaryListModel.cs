/*
 * Row of the client transaction summary report. It covers one client, loan type and date, with
 * collateral, discounts, many fee categories, recovery, collections, advances, write-off,
 * assignment and maturity amounts, and a total fees figure. DisplayName attributes give each
 * column its caption. Every amount is a non-nullable decimal, so a category with no activity reads
 * as 0. Rows of this type are returned through
 * ClientTransactionSummarySearchModel.TransactionSummary.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientTransactionSummaryListModel
    {
        public int Id { get; set; }
        /// <summary>
        /// ClientId and ParticipantId are nullable, so a row need not name a client or a
        /// participant.
        /// </summary>
        public int? ClientId { get; set; }
        public int? ParticipantId { get; set; }
        [DisplayName("Date")]
        public string TransactionDate { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        /// <summary>
        /// SubLoanNo carries the Loan Type caption, while SubLoanSetupId has no caption.
        /// </summary>
        [DisplayName("Loan Type")]
        public string SubLoanNo { get; set; }
        public int? SubLoanSetupId { get; set; }
        [DisplayName("Collateral Amount")]
        public decimal CollateralAmount { get; set; }
        [DisplayName("Discounts")]
        public decimal Discounts { get; set; }
        [DisplayName("ACH/ Wire Fee")]
        public decimal ACHorWireFees { get; set; }
        [DisplayName("Annual Fees")]
        public decimal AnnualFees { get; set; }
        [DisplayName("Audit Fees")]
        public decimal AuditFees { get; set; }
        [DisplayName("Average Invoice Surcharge")]
        public decimal AverageInvoiceSurcharge { get; set; }
        [DisplayName("Bank Fees")]
        public decimal BankFees { get; set; }
        [DisplayName("Collateral Management Fee")]
        public decimal CollateralManagementFee { get; set; }
        [DisplayName("Customer Surcharge")]
        public decimal CustomerSurcharge { get; set; }
        [DisplayName("Due Diligience Fees")]
        public decimal DueDiligienceFees { get; set; }
        [DisplayName("Factoring Charge")]
        public decimal FactoringCharge { get; set; }
        [DisplayName("Factoring Commision")]
        public decimal FactoringCommision { get; set; }
        [DisplayName("Interest")]
        public decimal Interest { get; set; }
        [DisplayName("Legal Fees")]
        public decimal LegalFees { get; set; }
        [DisplayName("Other Miscellaneous")]
        public decimal OtherMiscellaneous { get; set; }
        [DisplayName("Over Advance Fee")]
        public decimal OverAdvanceFees { get; set; }
        [DisplayName("PO Finance Fees")]
        public decimal POFinanceFees { get; set; }
        [DisplayName("Unused Line Fees")]
        public decimal UnusedLineFees { get; set; }
        [DisplayName("Recovery")]
        public decimal Recovery { get; set; }
        [DisplayName("Collected Amount")]
        public decimal CollectedAmount { get; set; }
        [DisplayName("Client Advances")]
        public decimal ClientAdvances { get; set; }
        [DisplayName("Write-Off")]
        public decimal WriteOff { get; set; }
        [DisplayName("Assignment")]
        public decimal Assignment { get; set; }
        [DisplayName("Maturity Payment")]
        public decimal MaturityPayment { get; set; }
        [DisplayName("Contingent Liability Fees")]
        public decimal ContingentLiabilityFees { get; set; }
        [DisplayName("Amendment / Facility Fees")]
        public decimal AmendmentFacilityFees { get; set; }
        [DisplayName("Monitoring Fees")]
        public decimal MonitoringFees { get; set; }
        [DisplayName("Service Fee")]
        public decimal ServiceFee { get; set; }
        [DisplayName("Excess Term Fees")]
        public decimal ExcessTermFees { get; set; }
        [DisplayName("Shipping / Postage Fees")]
        public decimal ShippingPostageFees { get; set; }
        /// <summary>
        /// TotalFees is its own stored value. Nothing in this class adds it up from the fee
        /// columns.
        /// </summary>
        [DisplayName("Total Fees")]
        public decimal TotalFees { get; set; }
        /// <summary>
        /// IsParent and MonthEnd have no caption. MonthEnd is a string, like TransactionDate.
        /// </summary>
        public bool IsParent { get; set; }
        public string MonthEnd { get; set; }
    }
}
