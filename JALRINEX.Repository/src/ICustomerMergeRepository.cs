/*
 * Declares fetching merge information for one customer and merging customers from a
 * CustomerMergeModel, returning a string.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerMergeRepository : IRepository<CustomerDetail, int>
    {
        CustomerMergeModel GetCustomerInfo(int customerId);
        string MergeCustomer(CustomerMergeModel model);
    }
}
