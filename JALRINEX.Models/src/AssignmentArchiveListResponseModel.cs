/*
 * Search response whose rows are AssignmentArchiveListModel items. It adds nothing to the
 * SearchResponse base.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class AssignmentArchiveListResponseModel : SearchResponse<AssignmentArchiveListModel>
    {
      
    }
}
