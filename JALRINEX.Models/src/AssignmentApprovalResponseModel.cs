/*
 * Search response whose rows are AssignmentApprovalModel items. It adds nothing to the
 * SearchResponse base.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class AssignmentApprovalResponseModel : SearchResponse<AssignmentApprovalModel>
    {
      
    }
}
