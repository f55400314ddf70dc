/*
 * Closes SearchResponse over ContingentLiabilityQueueModel and adds no members of its own.
 */
using JALRINEX.Models.GridServerProcess;


namespace JALRINEX.Models
{
    public class ContingentLiabilityQueueResponseModel : SearchResponse<ContingentLiabilityQueueModel>
    {
    }
}
