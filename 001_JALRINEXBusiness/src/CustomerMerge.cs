using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    /// <summary>
    /// Business layer for customer merge; currently only looks up customer details.
    /// </summary>
    public class CustomerMerge : BaseBusiness, ICustomerMerge
    {
        public ICustomerMergeRepository Repository { get; set; }

        public CustomerMerge(ICustomerMergeRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// Get the Full customer branch information based on the Customer Id
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        public CustomerMergeModel GetCustomerInfo(int customerId)
        {
            return this.Repository.GetCustomerInfo(customerId);
        }

        /// <summary>
        /// Always returns null; callers must handle a null response.
        /// </summary>
        public ResponseModel MergeCustomer(CustomerMergeModel model)
        {
            return null;
        }

    }
}
