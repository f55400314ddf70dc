/*
 * Declares customer-client queries: a filtered list from a search model, two int-keyed customer
 * lookups per client, and customer information for one client and customer pair.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerClientListRepository : IRepository<CustomerClientRelationship, int>
    {
        IEnumerable<CustomerClientListModel> GetCustomerClientFilteredList(CustomerClientSearchModel custsearch);
        IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId);
        IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int ClientId);
        CustomerInfoModel GetCustomerClientInfoforOrderSubmission(int clientId, int customerId);
    }
}
