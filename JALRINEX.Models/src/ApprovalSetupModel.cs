/*
 * Holds the data for an approval screen as one object: a Screen string, one nested model per
 * approval phase, queue, order list and approval kind, and a menu-access model, with no logic
 * beyond construction. ApproverActionsModel, declared alongside it, is a flat record of one
 * approver action on an assignment. Its DisplayName attributes give MVC view helpers the label
 * text for each field. Neither type validates input.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class ApprovalSetupModel : BaseModel
    {
        /// <summary>
        /// Every nested section is created up front, so a new instance has no null section; only
        /// Screen starts null. Construction cascades: AssignmentApproval builds its own
        /// AssignmentDetail, which in turn builds a further document grid, client aging and
        /// menu-access model.
        /// </summary>
        public ApprovalSetupModel()
        {
            ApprovalPhaseI = new ApprovalPhaseIModel();
            ApprovalPhaseII = new ApprovalPhaseIIModel();
            ApprovalPhaseIII = new ApprovalPhaseIIIModel();
            CustomerQueue = new CustomerQueueModel();
            OrderHistory = new OrderHistoryListModel();
            OrderPending = new OrderPendingListModel();
            AssignmentApproval = new AssignmentApprovalModel();
            ClientFundingApproval = new ClientFundingApprovalModel();
            OnAccountCashApproval = new OnAccountCashApprovalModel();
            OtherApproval = new OtherApprovalModel();
            ContingentLiabilityQueue = new ContingentLiabilityQueueModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public string Screen { get; set; }
        
        public OrderHistoryListModel OrderHistory { get; set; }
        
        public OrderPendingListModel OrderPending { get; set; }
        
        public ApprovalPhaseIModel ApprovalPhaseI { get; set; }
        
        public ApprovalPhaseIIModel ApprovalPhaseII { get; set; }
        
        public ApprovalPhaseIIIModel ApprovalPhaseIII { get; set; }
        
        public CustomerQueueModel CustomerQueue { get; set; }
        
        public AssignmentApprovalModel AssignmentApproval { get; set; }
        
        public ClientFundingApprovalModel ClientFundingApproval { get; set; }
        
        public OnAccountCashApprovalModel OnAccountCashApproval { get; set; }
        public OtherApprovalModel OtherApproval { get; set; }
        public ContingentLiabilityQueueModel ContingentLiabilityQueue { get; set; }
        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }

    public class ApproverActionsModel
    {
        public Int64 Id { get; set; }

        public Int32 AssignmentId { get; set; }

        [DisplayName("Approver Name")]
        public string ActionByName { get; set; }

        /// <summary>
        /// Nullable, so a record with no action date holds null rather than a default date.
        /// </summary>
        [DisplayName("Action Date")]
        public DateTimeOffset? ActionDate { get; set; }

        [DisplayName("Approver Notes")]
        public string ApproverNotes { get; set; }
    }
}
