/*
 * Declares saving of CustomerCleanedAddress records and two searches, one by phone string and one
 * by an example CustomerCleanedAddress model.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerCleanedAddressRepository : IRepository<CustomerCleanedAddress, int>
    {
        void Save(CustomerCleanedAddress cleanedAddress);
        IEnumerable<CustomerCleanedAddress> GetCustomerbyPhone(string phone);

        IEnumerable<CustomerCleanedAddress> GetCustomer(CustomerCleanedAddress model);
    }
}
