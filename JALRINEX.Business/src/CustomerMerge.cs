using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    /// <summary>
    /// Business layer for customer merge: looks up customer details and merges a duplicate into the primary.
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
        /// Merges the duplicate customer into the primary one through the repository.
        /// </summary>
        public ResponseModel MergeCustomer(CustomerMergeModel model)
        {
            var result = this.Repository.MergeCustomer(model);
            var failed = result.Contains("Error");
            return new ResponseModel { Message = failed ? result : "Customers Merged Successfully", Status = failed ? (int)ResponseStatus.Failure : (int)ResponseStatus.Success };
        }

    }
}
