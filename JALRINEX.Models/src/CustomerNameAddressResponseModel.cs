/*
 * Search response whose rows are MasterCustomerNameAddressModel items. It adds nothing to the
 * SearchResponse base.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerNameAddressResponseModel : SearchResponse<MasterCustomerNameAddressModel>
    {

    }
}
