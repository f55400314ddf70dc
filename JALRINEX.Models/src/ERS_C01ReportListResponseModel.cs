/*
 * Declares the search response for C01 report rows and adds nothing beyond SearchResponse.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class ERS_C01ReportListResponseModel : SearchResponse<ERS_C01ReportListModel>
    {
        public ERS_C01ReportListResponseModel()
        {

        }
    }
}
