/*
 * Grid search response closed over IXRERIACreditLineChangesModel rows, adding no members.
 */
using System.Web;

namespace JALRINEX.Models
{
    public class IXRERIACreditLineChangesResponseModel : JALRINEX.Models.GridServerProcess.SearchResponse<IXRERIACreditLineChangesModel>
    {
    }
}
