/*
 * Declares saving of CustomerContact records, overloaded for a single contact or a sequence.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerContactRepository : IRepository<CustomerContact, int>
    {
        void Save(IEnumerable<CustomerContact> customerContact);
        void Save(CustomerContact customerContact);
    }
}
