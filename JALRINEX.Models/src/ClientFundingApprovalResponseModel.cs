/*
 * Closes SearchResponse over ClientFundingApprovalModel and adds no members of its own.
 */
using JALRINEX.Models.GridServerProcess;


namespace JALRINEX.Models
{
    public class ClientFundingApprovalResponseModel : SearchResponse<ClientFundingApprovalModel>
    {
    }
}
