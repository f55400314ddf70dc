/*
 * Declares reading merge info for a customer id and merging from that same model type.
 */
using JALRINEX.Models;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface ICustomerMerge
    {
        CustomerMergeModel GetCustomerInfo(int customerId);

        ResponseModel MergeCustomer(CustomerMergeModel model);
    }
}
