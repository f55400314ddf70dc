/*
 * Handles participant transfers: it saves one transfer, and approves or deletes transfers
 * described by the same OtherApprovalUpdateModel.
 */
using JALRINEX.Models;


namespace JALRINEX.Repository
{
    public interface IParticipantTransferRepository
    {
        int Save(ParticipantTransfer participantTransfer);
        ResponseModel ApproveParticipantTransfers(OtherApprovalUpdateModel participantTransfer);
        int DeleteParticipantTransfers(OtherApprovalUpdateModel participantTransfer);
    }
}
