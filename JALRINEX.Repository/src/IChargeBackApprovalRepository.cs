/*
 * Contract for charge-back approval. Approving a list of ChargeBackApproveModel items yields a
 * ResponseModel and deleting returns an int. Settable invoice, estimated-fee and
 * workflow-transaction repository properties expose its collaborators.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IChargeBackApprovalRepository
    {
        IInvoiceRepository InvoiceRepository { get; set; }
        IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        ResponseModel ApproveClientChargeBacks(List<ChargeBackApproveModel> clientChargeBack);
        int DeleteClientChargeBacks(ChargeBackApproveDeleteModel clientChargeBack);
    }
}
