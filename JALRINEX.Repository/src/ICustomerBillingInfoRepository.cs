/*
 * Declares saving of CustomerBillingInfo records over the generic int-keyed repository.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerBillingInfoRepository : IRepository<CustomerBillingInfo, int>
    {
        void Save(CustomerBillingInfo custBillingInfo);
    }
}
