/*
 * Closes SearchResponse over CustomerClientListModel and adds no members of its own.
 */
using JALRINEX.Models.GridServerProcess;


namespace JALRINEX.Models
{
    public class CustomerClientListResponseModel : SearchResponse<CustomerClientListModel>
    {
    }
}
