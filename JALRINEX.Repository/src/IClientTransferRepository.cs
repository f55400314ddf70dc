/*
 * Declares saving, approval and deletion of client transfers; approval and deletion share the
 * OtherApprovalUpdateModel input.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientTransferRepository
    {
        int Save(ClientTransfer clientTransfer);
        ResponseModel ApproveClientTransfers(OtherApprovalUpdateModel clientTransfer);
        int DeleteClientTransfers(OtherApprovalUpdateModel clientTransfer);
    }
}
