using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Approval workflows: client setup phases, chargebacks, client and participant transfers, and
    /// term changes.
    /// </summary>
    public interface IApproval
    {
        /// <summary>
        ///  Save and Update Client Setup Approval
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        ResponseModel Save(ApprovalModel model);

        /// <summary>
        /// Second-phase counterpart of Save.
        /// </summary>
        ResponseModel SaveApprovalII(ApprovalModel model);

        ResponseModel SaveFinal(ApprovalModel model);

        /// <summary>
        /// Get Approval Phase I List
        /// </summary>
        /// <returns></returns>
        IEnumerable<ApprovalPhaseIModel> GetApprovalPhaseIList();

        /// <summary>
        /// Get Approval Phase II List
        /// </summary>
        /// <returns></returns>
        IEnumerable<ApprovalPhaseIIModel> GetApprovalPhaseIIList();

        /// <summary>
        /// Get Final Approval List
        /// </summary>
        /// <returns></returns>
        IEnumerable<FinalApprovalModel> GetFinalApprovalList();

        IEnumerable<ClientTransferListModel> GetClientTransferList();

        IEnumerable<ParticipantApprovalModel> GetParticipantApprovalList();

        /// <summary>
        /// Approve or Delete the Client Chargeback
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel AppOrDelClientChargeBacks(ChargeBackApproveDeleteModel rec);

        /// <summary>
        /// Approve the Selected Client ChargeBacks
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel ApproveClientChargeBacks(List<ChargeBackApproveModel> rec);

        /// <summary>
        /// Delete the Selected Client ChargeBacks
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel DeleteClientChargeBacks(ChargeBackApproveDeleteModel rec);

        /// <summary>
        /// Approve or Delete the Client Transfer
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel AppOrDelClientTransfer(OtherApprovalUpdateModel rec);

        /// <summary>
        /// Approve the Selected Client Transfer
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel ApproveClientTransfers(OtherApprovalUpdateModel rec);

        /// <summary>
        /// Delete the Selected Client Transfer
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel DeleteClientTransfers(OtherApprovalUpdateModel rec);
        /// <summary>
        /// A null chargeBackType leaves the chargeback type unspecified.
        /// </summary>
        IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType = null);
        IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? ChargeBackType=null);
        ResponseModel DeleteFinalApproval(ApprovalModel model);

        /// <summary>
        /// Approve or Delete the Participant Transfer
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel AppOrDelParticipantTransfer(OtherApprovalUpdateModel rec);

        /// <summary>
        /// Approve the Selected Partipanttransfer
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel ApproveParticipantTransfers(OtherApprovalUpdateModel rec);
        /// <summary>
        /// Delete the Selected PaticipantTranfer
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        ResponseModel DeleteParticipantTransfers(OtherApprovalUpdateModel rec);

        #region Term Change
        IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList();
        ResponseModel AppOrDelTermsChange(TermsChangeUpdateModel termchange);
        ResponseModel ApproveTermChanges(TermsChangeUpdateModel termchange);
        ResponseModel DeleteTermChanges(TermsChangeUpdateModel termchange);

        #endregion

    }
}
