/*
 * Declares the search response for funding history rows and adds nothing beyond SearchResponse.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class FundingHistoryResponseModel : SearchResponse<FundingHistoryListModel>
    {
        public FundingHistoryResponseModel()
        {

        }
    }
}
