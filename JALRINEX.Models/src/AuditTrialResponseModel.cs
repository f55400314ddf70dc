/*
 * Closes SearchResponse over AuditTrailListModel and adds no members of its own.
 */
using JALRINEX.Models.GridServerProcess;


namespace JALRINEX.Models
{
    public class AuditTrialResponseModel : SearchResponse<AuditTrailListModel>
    {

    }
}
