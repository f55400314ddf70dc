/*
 * Shapes transaction rows for export and holds the totals shown under a transaction report.
 * TransactionExportModel keeps typed dates and decimals. TransactionPDFExportModel has the same
 * labelled columns, in the same order, as strings, so values are formatted before they go into it.
 * TransactionReportFooterModel holds sums for six amount columns. UnappliedCashReportModel carries
 * the filters for an unapplied-cash report and starts with notes history and the current date.
 */
using JALRINEX.Models.GridServerProcess;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    /// <summary>
    /// Every column is a string, so dates and amounts arrive already formatted. The T-n tags in the
    /// labels match TransactionExportModel one for one.
    /// </summary>
    public class TransactionPDFExportModel
    {
        [DisplayName("Date (T-1)")]
        public string TransactionDate { get; set; }
        [DisplayName("Client Name (T-2)")]
        public string ClientName { get; set; }
        [DisplayName("Participant Name (T-19)")]
        public string ParticipantName { get; set; }
        [DisplayName("Sub Loan (T-18)")]
        public string SubLoanNo { get; set; }
        [DisplayName("Type (T-3)")]
        public string Type { get; set; }
        /// <summary>
        /// Labelled Assignment No, but it is named TransactionTypeValue; the same pairing appears
        /// in TransactionExportModel.
        /// </summary>
        [DisplayName("Assignment No (T-4)")]
        public string TransactionTypeValue { get; set; }
        [DisplayName("Collateral Amount (T-5)")]
        public string CollateralAmount { get; set; }
        [DisplayName("Discounts (T-6)")]
        public string Discount { get; set; }
        [DisplayName("Fees (T-7)")]
        public string Fees { get; set; }
        [DisplayName("Collected Amount (T-8)")]
        public string CollectedAmount { get; set; }
        [DisplayName("Client Advances (T-9)")]
        public string ClientAdvances { get; set; }
        [DisplayName("W/O (T-17)")]
        public string WriteOff { get; set; }
        [DisplayName("Total Collateral (T-10)")]
        public string TotalCollateral { get; set; }
        [DisplayName("Funds Employed (T-11)")]
        public string FundsEmployed { get; set; }
        [DisplayName("Total Reserves (T-12)")]
        public string TotalReserves { get; set; }
        [DisplayName("Remitance Advice (T-13)")]
        public string RemitanceAdvice { get; set; }

        [DisplayName("Fee Type (T-15)")]
        public string FeeType { get; set; }
        [DisplayName("Sub Type (T-16)")]
        public string SubType { get; set; }

    }

    /// <summary>
    /// Same columns as the PDF model but typed. TransactionDate is non-nullable, so an unset row
    /// carries DateTimeOffset.MinValue.
    /// </summary>
    public class TransactionExportModel
    {
        [DisplayName("Date (T-1)")]
        public DateTimeOffset TransactionDate { get; set; }
        [DisplayName("Client Name (T-2)")]
        public string ClientName { get; set; }
        [DisplayName("Participant Name (T-19)")]
        public string ParticipantName { get; set; }
        [DisplayName("Sub Loan (T-18)")]
        public string SubLoanNo { get; set; }
        [DisplayName("Type (T-3)")]
        public string Type { get; set; }
        [DisplayName("Assignment No (T-4)")]
        public string TransactionTypeValue { get; set; }
        [DisplayName("Collateral Amount (T-5)")]
        public decimal CollateralAmount { get; set; }
        [DisplayName("Discounts (T-6)")]
        public decimal Discount { get; set; }
        [DisplayName("Fees (T-7)")]
        public decimal Fees { get; set; }
        [DisplayName("Collected Amount (T-8)")]
        public decimal CollectedAmount { get; set; }
        [DisplayName("Client Advances (T-9)")]
        public decimal ClientAdvances { get; set; }
        [DisplayName("W/O (T-17)")]
        public decimal WriteOff { get; set; }
        [DisplayName("Total Collateral (T-10)")]
        public decimal TotalCollateral { get; set; }
        [DisplayName("Funds Employed (T-11)")]
        public decimal FundsEmployed { get; set; }
        [DisplayName("Total Reserves (T-12)")]
        public decimal TotalReserves { get; set; }
        [DisplayName("Remitance Advice (T-13)")]
        public string RemitanceAdvice { get; set; }

        [DisplayName("Fee Type (T-15)")]
        public string FeeType { get; set; }
        [DisplayName("Sub Type (T-16)")]
        public string SubType { get; set; }
    }

    /// <summary>
    /// Sums cover only collateral, discount, fees, collected amount, client advances and write-off.
    /// TotalCollateral, FundsEmployed and TotalReserves have no sum field.
    /// </summary>
    public class TransactionReportFooterModel
    {
        public decimal CollateralAmount_Sum { get; set; }
        public decimal Discount_Sum { get; set; }
        public decimal Fees_Sum { get; set; }
        public decimal CollectedAmount_Sum { get; set; }
        public decimal ClientAdvances_Sum { get; set; }
        public decimal WriteOff_Sum { get; set; }
    }

    /// <summary>
    /// Closes the generic search response over TransactionListModel so it can be used as a plain
    /// named type.
    /// </summary>
    public class TransactionListResponseModel : SearchResponse<TransactionListModel>
    {

    }
    public partial class UnappliedCashReportModel
    {
        /// <summary>
        /// NotesHistory is created up front so views can read it without a null check.
        /// </summary>
        public UnappliedCashReportModel()
        {
            NotesHistory = new NotesHistoryModel();
           
         // Date is nullable, yet each new instance starts with the current local time and offset,
         // so an untouched form submits today.
         Date = DateTimeOffset.Now;
        }
        public int ClientId { get; set; }
        [DisplayName("Customer Name")]
        public int CustomerId { get; set; }
        [DisplayName("Date")]
        public DateTimeOffset? Date { get; set; }
        public string ReportType { get; set; }
        public NotesHistoryModel NotesHistory { get; set; }
        
        
    }
}
