/*
 * Holds the fields of a listed transaction: identifiers, the transaction and reversal dates,
 * client, participant and sub loan names, and the amount columns labelled T-5 to T-17. It extends
 * GridServerProcess.SearchDetail and so also carries the search fields that base adds. The
 * constructor creates a TransactionReportModel and a MenuAccessLiteModel. Both have private
 * setters, so those instances are the only ones callers reach, though their own properties stay
 * writable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    #region Main Model
    public class TransactionListModel : GridServerProcess.SearchDetail
    {
        public TransactionListModel()
        {
            // TransactionReportModel's constructor in turn builds a DocumentModel and a
            // TransactionArchiveModel, so creating each list item also creates those objects.
            TransactionReportSearch = new TransactionReportModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public int Id { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public bool IsArchive { get; set; }

        public int ClientId { get; set; }

        public Int32? TransactionTypeId { get; set; }

        public Int32? TransactionId { get; set; }

        [DisplayName("Date (T-1)")]
        public DateTimeOffset? TransactionDate { get; set; }

        [DisplayName("Reversal Date")]
        public DateTimeOffset? DateReversed { get; set; }

        [DisplayName("Client Name (T-2)")]
        public string ClientName { get; set; }

        [DisplayName("Type (T-3)")]
        public string Type { get; set; }

        [DisplayName("Assignment No (T-4)")]
        public string TransactionTypeValue { get; set; }

        public Int32? ParticipantId { get; set; }

        [DisplayName("Participant Name (T-19)")]
        public string ParticipantName { get; set; }

        [DisplayName("Sub Loan (T-18)")]
        public string SubLoanNo { get; set; }

        public Int32? SubLoanSetupId { get; set; }

        /// <summary>
        /// Amount columns are non-nullable decimals, so a missing amount shows as 0 rather than
        /// blank.
        /// </summary>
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

        [DisplayName("Notes (T-14)")]
        public string Notes { get; set; }

        /// <summary>
        /// NotesString shares the "Notes (T-14)" caption with Notes, yet holds a separate value.
        /// </summary>
        [DisplayName("Notes (T-14)")]
        public string NotesString { get; set; }

        [DisplayName("Fee Type (T-15)")]
        public string FeeType { get; set; }

        public int? FeeTypeId { get; set; }

        [DisplayName("Sub Type (T-16)")]
        public string SubType { get; set; }

        public int? SubTypeId { get; set; }

        /// <summary>
        /// The caption differs from the property name: CheckNo is shown as Remittance Document.
        /// </summary>
        [DisplayName("Remittance Document")]
        public string CheckNo { get; set; }

        public TransactionReportModel TransactionReportSearch { get; private set; }

        public MenuAccessLiteModel MenuAccessLite { get; private set; }
    }
    #endregion Main Model
}
