/*
 * Describes one row of the C01 report for export: client and loan figures, collateral and
 * availability, month-to-date activity, and debtor invoice aging. Unlike the decimals and dates of
 * ERS_C01ReportListModel, almost every value here is a string, so whoever fills the row decides
 * the text format; only IneligiblePercent stays a nullable decimal. Every property name here also
 * appears in that list model, and the class inherits from SearchDetail.
 */
using System;
using System.ComponentModel.DataAnnotations;
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ERS_C01ExportReportModel : SearchDetail
    {
        public ERS_C01ExportReportModel()
        {

        }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        /// <summary>
        /// Several display names differ from their property names: SubLoanNo shows as Loan Type,
        /// LoanBalance as Funds Employed, Availability as Net Availability, OnAccountCash as OAP
        /// and CustomerName as Debtor Name. A column label therefore does not lead directly to its
        /// property.
        /// </summary>
        [DisplayName("Loan Type")]
        public string SubLoanNo { get; set; }
        [DisplayName("Credit Limit")]
        public string CreditLimit { get; set; }
        [DisplayName("Gross Collateral")]
        public string GrossCollateral { get; set; }
        [DisplayName("Ineligibles")]
        public string Ineligibles { get; set; }
        /// <summary>
        /// This is the only numeric property in the class; every other figure arrives as text.
        /// </summary>
        [DisplayName("Ineligible %")]
        public decimal? IneligiblePercent { get; set; }
        [DisplayName("Net Collateral")]
        public string NetCollateral { get; set; }
        [DisplayName("Funds Employed")]
        public string LoanBalance { get; set; }
        [DisplayName("Advance Rate")]
        public string AdvanceRate { get; set; }
        [DisplayName("Estimated Fees")]
        public string EstimatedFees { get; set; }
        [DisplayName("Gross Availability")]
        public string GrossAvailability { get; set; }
        [DisplayName("Net Availability")]
        public string Availability { get; set; }
        [DisplayName("Sales MTD")]
        public string SalesMTD { get; set; }

        [DisplayName("Net Collections MTD")]
        public string NetCollectionsMTD { get; set; }
        [DisplayName("Ledger Debt")]
        public string LedgerDebt { get; set; }
        [DisplayName("Contingent Liability")]
        public string ContingentLiability { get; set; }
        [DisplayName("OAP")]
        public string OnAccountCash { get; set; }
        [DisplayName("Client Risk")]
        public string ClientRisk { get; set; }

        [DisplayName("Nonborrower")]
        public string Nonborrower { get; set; }

        [DisplayName("Debtor Name")]
        public string CustomerName { get; set; }

        [DisplayName("Debtor No.")]
        public string CustClientCode { get; set; }
        [DisplayName("Refactor No.")]
        public string RefactoredCustomerNo { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        [DisplayName("Invoice Date")]
        public string InvoiceDate { get; set; }
        [DisplayName("Due Date")]
        public string InvoiceDueDate { get; set; }
        [DisplayName("Gross Amt")]
        public string GrossAmount { get; set; }
        [DisplayName("Net Amt")]
        public string NetAmount { get; set; }
        [DisplayName("Discount")]
        public string DiscountAmount { get; set; }
        [DisplayName("Current")]
        public string Current_ { get; set; }
        /// <summary>
        /// The aging buckets are labelled 0-30 through 120-Over. Their property names, including
        /// the trailing underscore in Current_, match ERS_C01ReportListModel exactly.
        /// </summary>
        [DisplayName("0-30")]
        public string Days_1_30 { get; set; }
        [DisplayName("31-60")]
        public string Days_31_60 { get; set; }
        [DisplayName("61-90")]
        public string Days_61_90 { get; set; }
        [DisplayName("91-120")]
        public string Days_91_120 { get; set; }
        [DisplayName("120-Over")]
        public string Days_Above120 { get; set; }

    }
}
