/*
 * Declares the search response for master customer rows and adds nothing beyond SearchResponse.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class MasterCustomerListResponseModel : SearchResponse<MasterCustomerListModel>
    {
        public MasterCustomerListResponseModel()
        {

        }
    }
}
