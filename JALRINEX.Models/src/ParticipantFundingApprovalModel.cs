/*
 * Describes one participant funding row awaiting approval, on top of SearchDetail. It carries the
 * first approval data, the second approval fields and a funding history search. The constructor
 * clears the selection flag and creates the nested history and second approval models, so views
 * can bind to them without null checks.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class ParticipantFundingApprovalModel : SearchDetail
    {
       


        public ParticipantFundingApprovalModel()
        {
            IsSelect = false;
            FundingHistory = new FundingHistorySearchModel();
            ParticipantFundingApprovalII = new ParticipantFundingApprovalIIModel();
        }

        public int Id { get; set; }

        public int? MaintenanceId { get; set; }

        /// <summary>
        /// Starts false from the constructor, so a new row is unselected.
        /// </summary>
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public int? ParticipantId { get; set; }

        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }

        public int? ClientId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Loan No")]
        public string LoanNo { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? TransactionDate { get; set; }

        [DisplayName("Payment Type")]
        public string MaintenanceType { get; set; }

        [DisplayName("Amount Approved")]
        public decimal? FundingAmount { get; set; }

        [DisplayName("Wire/ACH Fee")]
        public decimal? FeeAmount { get; set; }

         /// <summary>
         /// FeeType is a nullable int and FeeTypeName is a string; both carry the label Type.
         /// </summary>
         [DisplayName("Type")]
        public int? FeeType { get; set; }

         [DisplayName("Type")]
         public string FeeTypeName { get; set; }

        #region Approval II

        

        /// <summary>
        /// These repeat the field names of ParticipantFundingApprovalIIModel but have no validation
        /// attributes here; the checks live on that model.
        /// </summary>
        [DisplayName("Amount Funded")]
        public decimal? AmountFunded { get; set; }

        [DisplayName("Fund Date")]
        public DateTimeOffset? FundDate { get; set; }

        [DisplayName("Ref No.")]
        public string ReferenceNo { get; set; }

        public ParticipantFundingApprovalIIModel ParticipantFundingApprovalII { get; set; }
        #endregion


        public int? ApproverId { get; set; }

        [DisplayName("First Approver")]
        public string ApproverName { get; set; }




        public FundingHistorySearchModel FundingHistory { get; set; }
       
    }
}
