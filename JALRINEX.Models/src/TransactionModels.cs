/*
 * Defines the transaction entity and the models used to search and show transaction summaries.
 * Transaction holds one transaction's nullable amounts and ids, plus navigation links to its
 * client, loan type, sub-loan setup, type and assignments. TransactionType groups transactions
 * under a named type. The summary search model carries filters in, and its TransactionSummary
 * property carries rows back out. Each of those rows splits fees into one decimal column per fee
 * kind.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    using JALRINEX.Models.GridServerProcess;

    public partial class Transaction : BaseEntity
    {
        public Transaction()
        {
            // Assignments starts as an empty set, so a new transaction can take assignments
            // without a null check.
            this.Assignments = new HashSet<Assignment>();
        }

        public int Id { get; set; }
        public Nullable<int> TypeId { get; set; }
        public Nullable<int> TypeValue { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> ParticipantId { get; set; }
        public Nullable<int> SubLoanTypeId { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        public string AssignmentNo { get; set; }
        /// <summary>
        /// Amounts are nullable, so a value that was never set reads as null rather than 0; code
        /// that sums them must handle null.
        /// </summary>
        public Nullable<decimal> CollateralAmount { get; set; }
        public Nullable<decimal> Discounts { get; set; }
        public Nullable<decimal> Fees { get; set; }
        public Nullable<decimal> CollectedAmount { get; set; }
        public Nullable<decimal> ClientAdvances { get; set; }
        public Nullable<decimal> WriteOff { get; set; }
        public Nullable<decimal> TotalReserves { get; set; }
        public string ReversalNotes { get; set; }
        public string RemittanceAdvice { get; set; }
        public Nullable<int> FeeType { get; set; }
        public Nullable<int> SubType { get; set; }
        /// <summary>
        /// IsArchive and IsActive are separate flags, so a row can be archived and active at once.
        /// </summary>
        public bool IsArchive { get; set; }
        public bool IsActive { get; set; }
        public bool IsJobEntry { get; set; }
        public Nullable<System.DateTimeOffset> DateApproved { get; set; }
        public Nullable<System.DateTimeOffset> DateReversed { get; set; }
        public string Notes { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }


        /// <summary>
        /// Navigation properties that sit beside the matching nullable ids above. ClientDetail,
        /// SubLoanSetup and TransactionType pair with ClientId, SubLoanSetupId and TypeId.
        /// </summary>
        public virtual ClientDetail ClientDetail { get; set; }
        public virtual LoanType LoanType { get; set; }
        public virtual SubLoanSetup SubLoanSetup { get; set; }
        public virtual TransactionType TransactionType { get; set; }
        public virtual ICollection<Assignment> Assignments { get; set; }
    }

    /// <summary>
    /// Adds no members to TransactionListModel. Its empty constructor only runs the base
    /// constructor.
    /// </summary>
    public class TransactionArchiveListModel : TransactionListModel
    {
        public TransactionArchiveListModel()
        {

        }
    }

    /// <summary>
    /// One summary row per client or sub-loan. Every amount column is a non-nullable decimal, so an
    /// absent value shows as 0 rather than blank.
    /// </summary>
    public class TransactionSummaryListModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Client and participant ids are nullable here, while the search model uses plain ints for
        /// the same filters.
        /// </summary>
        public int? ClientId { get; set; }
        public int? ParticipantId { get; set; }
        [DisplayName("Date")]
        public DateTimeOffset? TransactionDate { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Sub Loan No")]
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
    }

    public class TransactionSummarySearchModel
    {
        /// <summary>
        /// Participants are included unless the user clears the box. RecourseId starts at -1
        /// instead of the int default of 0.
        /// </summary>
        public TransactionSummarySearchModel()
        {
            IncludeParticipants = true;
            RecourseId = -1;
        }

        /// <summary>
        /// ClientName and SubLoanNo have no display labels and sit beside the numeric ClientId and
        /// SubLoanSetupId filters.
        /// </summary>
        public string ClientName { get; set; }

        public string SubLoanNo { get; set; }

        /// <summary>
        /// Labelled Client Name, but it binds the numeric client id.
        /// </summary>
        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        [DisplayName("Sub Loan Type")]
        public int SubLoanSetupId { get; set; }

        /// <summary>
        /// Labelled Loan Type, but it holds an int id.
        /// </summary>
        [DisplayName("Loan Type")]
        public int SubLoanType { get; set; }

        [DisplayName("Include Participants")]
        public bool IncludeParticipants { get; set; }

        [DisplayName("Participant")]
        public int ParticipantId { get; set; }

        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }

        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }

        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }

        public bool GetLookUps { get; set; }

        public string ReportType { get; set; }

        [DisplayName("Group")]
        public int GroupCode { get; set; }

        /// <summary>
        /// Result rows for the search; it stays null until filled, since the constructor does not
        /// create it.
        /// </summary>
        public IEnumerable<TransactionSummaryListModel> TransactionSummary { get; set; }
    }


    public partial class TransactionType : BaseEntity
    {
        /// <summary>
        /// Transactions starts as an empty set, so a new type has a non-null collection.
        /// </summary>
        public TransactionType()
        {
            this.Transactions = new HashSet<Transaction>();
        }

        public int Id { get; set; }
        public string TransactionTypeName { get; set; }
        public bool IsClient { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ICollection<Transaction> Transactions { get; set; }
    }
}
