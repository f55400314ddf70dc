/*
 * Contract for approval work over ClientDetail records, keyed by int. It exposes settable
 * properties for the workflow-transaction and sub-loan setup repositories it works with. Three
 * ResponseModel-returning steps take an ApprovalModel (save, second approval, final approval), and
 * a fourth deletes a final approval. List queries cover each approval phase, client transfers,
 * participants and charge-backs.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;
using System.Data.Entity.Validation;

namespace JALRINEX.Repository
{
    public interface IApprovalRepository : IRepository<ClientDetail, int>
    {
        IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        ISubLoanSetupRepository SubLoanSetupRepository { get; set; }
        ResponseModel Save(ApprovalModel model);
        ResponseModel SaveApproveII(ApprovalModel model);
        ResponseModel ApproveFinal(ApprovalModel model);
        IEnumerable<ApprovalPhaseIModel> GetPhaseIClientList();
        IEnumerable<ApprovalPhaseIIModel> GetPhaseIIClientList();
        IEnumerable<FinalApprovalModel> GetFinalApprovalClientList();
        IEnumerable<ClientTransferListModel> GetClientTransferList();
        IEnumerable<ParticipantApprovalModel> GetParticipantApprovalList();
        IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType = null);
        IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? ChargeBackType = null);
        ResponseModel DeleteFinalApproval(ApprovalModel model);
    }
}
