using JALRINEX.Models;

namespace JALRINEX.Common
{
    /// <summary>
    /// Assignment workflow states (Assignment.cs), stored in Assignment.WorkFlowRuleId, so each is
    /// the matching GlobalEnums.WorkFlowRule value: Pending is "pending review", Verification
    /// "pending verification", PendingFinalApproval the state after verification is complete,
    /// FinalApprovalCompleted the state after the first of the two approvals ("pending final
    /// approval"), Approved the approved state (16, which AssignmentRepository checks).
    /// CantProcceed and CantProcceedApproved only mark "no next state" and are never stored.
    /// </summary>
    public enum AssignmentFlowStatus : int
    {
        Pending = (int)GlobalEnums.WorkFlowRule.AssignmentPendingReview,
        FinalApprovalCompleted = (int)GlobalEnums.WorkFlowRule.AssignmentPendingFinalApproval,
        Verification = (int)GlobalEnums.WorkFlowRule.AssignmentPendingVerification,
        PendingFinalApproval = (int)GlobalEnums.WorkFlowRule.AssignmentVerificationComplete,
        Approved = (int)GlobalEnums.WorkFlowRule.AssignmentApproved,
        CantProcceed = 98,
        CantProcceedApproved = 99
    }

    /// <summary>
    /// ResponseModel.Status values: 1 success and 0 failure, as the rest of the code writes them.
    /// </summary>
    public enum ResponseStatus : int
    {
        Failure = 0,
        Success = 1,
        Deleted = 2
    }

    /// <summary>
    /// ResponseModel.Status values of the client login repository.
    /// </summary>
    public enum StatusModel : int
    {
        Failure = 0,
        Success = 1
    }

    /// <summary>
    /// Contingent liability workflow rules (ContingentLiability.WorkFlowRuleId and workflow
    /// transactions). Deleted and Transfered have no GlobalEnums.WorkFlowRule counterpart and
    /// take the next free rule numbers, 34 and 35.
    /// </summary>
    public enum StaticWorkFlows : int
    {
        ContingentLiabilityReleaseInitiated = (int)GlobalEnums.WorkFlowRule.ContingentReleaseAndCloseInitiated,
        ContingentLiabilityReleaseApprove = (int)GlobalEnums.WorkFlowRule.ContingentReleaseAndCloseApproved,
        ContingentLiabilityDeleted = 34,
        ContingentLiabilityTransfered = 35
    }

    public enum WorkFlows : int
    {
        Contingent = (int)GlobalEnums.WorkFlow.ContingentLiability
    }

    /// <summary>
    /// Active sub-loans are the approved ones.
    /// </summary>
    public enum WorkflowRuleEnum : int
    {
        Active = (int)GlobalEnums.WorkFlowRule.SubLoanApproved
    }

    public enum SubLoanTypeEnum : int
    {
        ParticipantLoan = (int)GlobalEnums.SubLoanType.Participation
    }

    public enum WorkFlowIdentity : int
    {
        Loan = (int)GlobalEnums.WorkFlow.SubLoanSetup
    }

    /// <summary>
    /// CreditCode ids given to a new customer-client relationship; NR (not rated) has no
    /// GlobalEnums.CreditCode counterpart, and its CreditCode row (Id 1, name "NR") comes with the
    /// seed rows.
    /// </summary>
    public enum CustomerCreditRank : int
    {
        NR = 1
    }
}
