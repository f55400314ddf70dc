/*
 * Represents one row in the client funding approval grid, built on SearchDetail. It carries the
 * request values (availability, amount, fee, fee type), the funding outcome (amount funded, fund
 * date, reference), the first approver and notes. It also holds five nested models for the
 * follow-up screens. The constructor creates every nested model up front, so consumers can read
 * their properties without null checks until a caller replaces one.
 */
namespace JALRINEX.Models
{
    using JALRINEX.Models.GridServerProcess;
    using System;
    using System.ComponentModel;

    public class ClientFundingApprovalModel : SearchDetail
    {
        public ClientFundingApprovalModel()
        {
            // Starts each row unselected.
            this.IsSelect = false;
            ClientFundingApprovalII = new ClientFundingApprovalIIModel();
            FundingHistory = new FundingHistoryListModel();
            ParticipantFundingApprovalII = new ParticipantFundingApprovalIIModel();
            ParticipantFundingHistory = new ParticipantFundingHistoryModel();
            ParticipantFundingApproval = new ParticipantFundingApprovalModel();
        }

        public int Id { get; set; }
        public int? MaintenanceId { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }
        public int? ClientId { get; set; }

        [DisplayName("Client Name")]
        public String ClientName { get; set; }
        [DisplayName("Loan No")]
        public String LoanNo { get; set; }
        [DisplayName("Date")]
        public DateTimeOffset? TransactionDate { get; set; }
        [DisplayName("Availability")]
        public decimal? AvailableAmount { get; set; }
        [DisplayName("Amount")]
        public decimal? FundingAmount { get; set; }
        [DisplayName("Wire/ACH Fee")]
        public decimal? FeeAmount { get; set; }
        /// <summary>
        /// Numeric fee type; FeeTypeName below holds its text, and both use the "Type" label.
        /// </summary>
        [DisplayName("Type")]
        public int? FeeType { get; set; }
        [DisplayName("Type")]
        public String FeeTypeName { get; set; }
        [DisplayName("Amount Funded")]
        public decimal? AmountFunded { get; set; }
        [DisplayName("Fund Date")]
        public DateTimeOffset? FundDate { get; set; }
        [DisplayName("Ref No.")]
        public string ReferenceNo { get; set; }
        /// <summary>
        /// Approver id, paired with the display name on the next property.
        /// </summary>
        public int? ApproverId { get; set; }
        [DisplayName("First Approver")]
        public string ApprovarName { get; set; }
        [DisplayName("Notes")]
        public string Notes { get; set; }
        /// <summary>
        /// Second notes field, sharing the "Notes" label with Notes.
        /// </summary>
        [DisplayName("Notes")]
        public string NotesString { get; set; }
        /// <summary>
        /// Nested models are created in the constructor, but their setters are public, so they can
        /// still be set to null later.
        /// </summary>
        public ClientFundingApprovalIIModel ClientFundingApprovalII { get; set; }
        public ParticipantFundingApprovalIIModel ParticipantFundingApprovalII { get; set; }
        public FundingHistoryListModel FundingHistory { get; set; }
        public ParticipantFundingHistoryModel ParticipantFundingHistory { get; set; }
        public ParticipantFundingApprovalModel ParticipantFundingApproval { get; set; }

    }
}
