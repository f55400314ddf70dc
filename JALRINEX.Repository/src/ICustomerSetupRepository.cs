/*
 * Declares saving of CustomerSetup records over the generic int-keyed repository.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerSetupRepository : IRepository<CustomerSetup, int>
    {
        void Save(CustomerSetup custSetup);
    }
}
