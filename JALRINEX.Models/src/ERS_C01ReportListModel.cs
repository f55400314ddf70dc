/*
 * Holds one row of the C01 report as typed data: nullable decimals for amounts, DateTimeOffset for
 * invoice dates, and nullable ids for client, participant, account executive, loan type, sub loan
 * and customer. The constructor also attaches a new ERS_C01ReportModel and MenuAccessLiteModel, so
 * each row carries the report date, the grid request fields and a menu access object.
 * ERS_C01ReportListResponseModel uses this type as its element type, and ERS_C01ExportReportModel
 * repeats a subset of these fields as strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ERS_C01ReportListModel :  GridServerProcess.SearchDetail
    {
        /// <summary>
        /// Both nested objects are created here because their setters are private. As a result they
        /// are never null on a new instance, and code outside this class cannot replace them.
        /// </summary>
        public ERS_C01ReportListModel()
        {
            ERS_C01ReportSearch = new ERS_C01ReportModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public int? ClientId { get; set; }
        public int? ParticipantId { get; set; }
        public int? AccountExeId { get; set; }
        public int? LoanTypeId { get; set; }

        /// <summary>
        /// Recourse is a nullable number, while RecourseNonRecourse holds text under the
        /// Recourse/NonRecourse label; nothing here ties the two together.
        /// </summary>
        public int? Recourse { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }
        /// <summary>
        /// LoanType has no display name; SubLoanNo is the property displayed as Loan Type.
        /// </summary>
        public string LoanType { get; set; }
        public int? SubLoanSetupId { get; set; }
        [DisplayName("Loan Type")]
        public string SubLoanNo { get; set; }
        [DisplayName("Credit Limit")]
        public decimal? CreditLimit { get; set; }
        [DisplayName("Gross Collateral")]
        public decimal? GrossCollateral { get; set; }
        [DisplayName("Ineligibles")]
        public decimal? Ineligibles { get; set; }
        [DisplayName("Ineligible %")]
        public decimal? IneligiblePercent { get; set; }
        [DisplayName("Net Collateral")]
        public decimal? NetCollateral { get; set; }
        [DisplayName("Funds Employed")]
        public decimal? LoanBalance { get; set; }
        [DisplayName("Advance Rate")]
        public decimal? AdvanceRate { get; set; }
        [DisplayName("Estimated Fees")]
        public decimal? EstimatedFees { get; set; }
        [DisplayName("Gross Availability")]
        public decimal? GrossAvailability { get; set; }
        [DisplayName("Net Availability")]
        public decimal? Availability { get; set; }
        [DisplayName("Sales MTD")]
        public decimal? SalesMTD { get; set; }

        [DisplayName("Net Collections MTD")]
        public decimal? NetCollectionsMTD { get; set; }
        /// <summary>
        /// ChargeBackMTD, FeesMTD, ParticipantName, AccountExecutive and RecourseNonRecourse have
        /// no counterpart in ERS_C01ExportReportModel, so that type cannot carry their values.
        /// </summary>
        [DisplayName("ChargeBack MTD")]
        public decimal? ChargeBackMTD { get; set; }
        [DisplayName("Fees MTD")]
        public decimal? FeesMTD { get; set; }

        [DisplayName("Ledger Debt")]
        public decimal? LedgerDebt { get; set; }
        [DisplayName("Contingent Liability")]
        public decimal? ContingentLiability { get; set; }
        [DisplayName("Recourse/NonRecourse")]
        public string RecourseNonRecourse { get; set; }
        [DisplayName("Client Risk")]
        public decimal? ClientRisk { get; set; }

        [DisplayName("Nonborrower")]
        public string Nonborrower { get; set; }

        [DisplayName("Account Executive")]
        
        public string AccountExecutive { get; set; }

        [DisplayName("OAP")]
        public decimal? OnAccountCash { get; set; }

        public int? CustomerId { get; set; }
        [DisplayName("Debtor Name")]
        public string CustomerName { get; set; }

        [DisplayName("Debtor No.")]
        public string CustClientCode { get; set; }
        [DisplayName("Refactor No.")]
        public string RefactoredCustomerNo { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }
        [DisplayName("Due Date")]
        public DateTimeOffset? InvoiceDueDate { get; set; }
        [DisplayName("Gross Amt")]
        public decimal? GrossAmount { get; set; }
        [DisplayName("Net Amt")]
        public decimal? NetAmount { get; set; }
        [DisplayName("Discount")]
        public decimal? DiscountAmount { get; set; }
        /// <summary>
        /// Current_ through Days_Above120 split receivables by age, and nothing here checks that
        /// they add up to any other amount.
        /// </summary>
        [DisplayName("Current")]
        public decimal? Current_ { get; set; }
        [DisplayName("0-30")]
        public decimal? Days_1_30 { get; set; }
        [DisplayName("31-60")]
        public decimal? Days_31_60 { get; set; }
        [DisplayName("61-90")]
        public decimal? Days_61_90 { get; set; }
        [DisplayName("91-120")]
        public decimal? Days_91_120 { get; set; }
        [DisplayName("120-Over")]
        public decimal? Days_Above120 { get; set; }

        public MenuAccessLiteModel MenuAccessLite { get; private set; }
        public ERS_C01ReportModel ERS_C01ReportSearch { get; private set; }
  }
}
