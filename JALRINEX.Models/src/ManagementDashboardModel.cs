/*
 * Supports the management dashboard. ManagementDashboardSearchModel holds the filters,
 * ManagementDashboardListModel is one on-screen row, and ManagementDashboardExportModel is a wider
 * row for export. The list and export rows carry both ids and display strings for client,
 * participant, account executive and loan type. Every monetary figure is a nullable decimal, so a
 * missing amount stays distinct from zero.
 */
using System.ComponentModel;
using System;
namespace JALRINEX.Models
{

    public class ManagementDashboardSearchModel
    {
        /// <summary>
        /// The constructor defaults the search date to the local current time via
        /// DateTimeOffset.Now, includes participants, and sets RecourseId and GroupCode to -1
        /// rather than 0. ClientId, ParticipantId, LoanTypeId and AccountExecutive keep int's
        /// default of 0.
        /// </summary>
        public ManagementDashboardSearchModel()
        {
            IncludeParticipant = true;
            Date = DateTimeOffset.Now;
            RecourseId = -1;
            GroupCode = -1;
        }

        /// <summary>
        /// Date is nullable, so a bound form can clear the constructor's default and leave it null.
        /// </summary>
        [DisplayName("Date")]
        public DateTimeOffset? Date { get; set; }

        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        [DisplayName("Participant")]
        public int ParticipantId { get; set; }

        [DisplayName("Loan Type")]
        public int LoanTypeId { get; set; }

        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }

        [DisplayName("Include Participant")]
        public bool IncludeParticipant { get; set; }

        /// <summary>
        /// AccountExecutive here is an int id, while the list and export rows use that same name
        /// for the executive's display string and keep the id in AccountExeId.
        /// </summary>
        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }
        public string ReportType { get; set; }
        /// <summary>
        /// GroupCode is a plain int on the search but a nullable int on the list row, and the
        /// export row has no GroupCode at all.
        /// </summary>
        [DisplayName("Group")]
        public int GroupCode { get; set; }
    }

    public class ManagementDashboardListModel
    {
        public int ClientId { get; set; }
        public int ParticipantId { get; set; }
        public int AccountExeId { get; set; }
        public int LoanTypeId { get; set; }
        /// <summary>
        /// Recourse holds the numeric value, while RecourseNonRecourse further down holds the text
        /// shown for it.
        /// </summary>
        public int Recourse { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }
        [DisplayName("Loan Type")]
        public string LoanType { get; set; }
        [DisplayName("Credit Limit")]
        public decimal? CreditLimit { get; set; }
        [DisplayName("Gross Collateral")]
        public decimal? GrossCollateral { get; set; }
        [DisplayName("Ineligibles")]
        public decimal? Ineligibles { get; set; }
        /// <summary>
        /// IneligiblePercent is carried as its own value; the class does not compute it from
        /// Ineligibles and GrossCollateral.
        /// </summary>
        [DisplayName("Ineligible %")]
        public decimal? IneligiblePercent { get; set; }
        [DisplayName("Net Collateral")]
        public decimal? NetCollateral { get; set; }
        [DisplayName("Loan Balance")]
        public decimal? LoanBalance { get; set; }
        [DisplayName("Advance Rate")]
        public decimal? AdvanceRate { get; set; }
        [DisplayName("Estimated Fees")]
        public decimal? EstimatedFees { get; set; }
        /// <summary>
        /// Availability, LoanBalance and the other amounts are independent stored values; nothing
        /// here derives one from another, so whoever fills the row must set each one.
        /// </summary>
        [DisplayName("Availability")]
        public decimal? Availability { get; set; }
        [DisplayName("Sales MTD")]
        public decimal? SalesMTD { get; set; }
        [DisplayName("Net Collections MTD")]
        public decimal? NetCollectionsMTD { get; set; }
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
        [DisplayName("Account Executive")]
        public string AccountExecutive { get; set; }
        [DisplayName("Group Code")]
        public int? GroupCode { get; set; }
    }

    /// <summary>
    /// The export row repeats the list row's fields except GroupCode and adds receivable totals and
    /// aging buckets from Current through 120+.
    /// </summary>
    public class ManagementDashboardExportModel
    {
        public int ClientId { get; set; }
        public int ParticipantId { get; set; }
        public int AccountExeId { get; set; }
        public int LoanTypeId { get; set; }
        public int Recourse { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }
        [DisplayName("Loan Type")]
        public string LoanType { get; set; }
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
        [DisplayName("Loan Balance")]
        public decimal? LoanBalance { get; set; }
        [DisplayName("Advance Rate")]
        public decimal? AdvanceRate { get; set; }
        [DisplayName("Estimated Fees")]
        public decimal? EstimatedFees { get; set; }
        [DisplayName("Availability")]
        public decimal? Availability { get; set; }
        [DisplayName("Sales MTD")]
        public decimal? SalesMTD { get; set; }
        [DisplayName("Net Collections MTD")]
        public decimal? NetCollectionsMTD { get; set; }
        [DisplayName("ChargeBack MTD")]
        public decimal? ChargeBackMTD { get; set; }
        [DisplayName("Fees MTD")]
        public decimal? FeesMTD { get; set; }
        [DisplayName("Ledger Debt")]
        public decimal? LedgerDebt { get; set; }
        [DisplayName("Contigent Liability")]
        public decimal? ContingentLiability { get; set; }
        [DisplayName("Recourse/NonRecourse")]
        public string RecourseNonRecourse { get; set; }
        [DisplayName("Client Risk")]
        public decimal? ClientRisk { get; set; }
        [DisplayName("Account Executive")]
        public string AccountExecutive { get; set; }
        [DisplayName("Total Receivables")]
        public decimal? TotalReceivables { get; set; }
        [DisplayName("Discounts")]
        public decimal? Discounts { get; set; }
        [DisplayName("Net Receivables")]
        public decimal? NetReceivables { get; set; }
        /// <summary>
        /// Property names cannot start with a digit, so the bucket names begin with Days_;
        /// DisplayName supplies the shown headings such as 1-30 and 120+.
        /// </summary>
        [DisplayName("Current")]
        public decimal? Current_ { get; set; }
        [DisplayName("1-30")]
        public decimal? Days_1_30 { get; set; }
        [DisplayName("31-60")]
        public decimal? Days_31_60 { get; set; }
        [DisplayName("61-90")]
        public decimal? Days_61_90 { get; set; }
        [DisplayName("91-120")]
        public decimal? Days_91_120 { get; set; }
        [DisplayName("120+")]
        public decimal? Days_Above120 { get; set; }
    }

}
