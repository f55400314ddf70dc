/*
 * Named search response type closing GridServerProcess.SearchResponse over
 * ParticipantFundingApprovalModel.
 */
namespace JALRINEX.Models
{
    public class ParticipantFundingApprovalResponseModel : GridServerProcess.SearchResponse<ParticipantFundingApprovalModel>
    {

    }

}
