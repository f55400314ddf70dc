/*
 * Closes SearchResponse over ClientOrderModel and adds no members of its own.
 */
using JALRINEX.Models.GridServerProcess;


namespace JALRINEX.Models
{
    public class ClientOrderCustomerFilteredResponseModel : SearchResponse<ClientOrderModel>
    {
    }
}
