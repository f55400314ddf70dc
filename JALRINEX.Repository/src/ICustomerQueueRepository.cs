/*
 * Declares customer queue queries typed over Order records: a full list, a search by example
 * CustomerQueueModel, and a master list filtered by name, phone and city-state-zip strings.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerQueueRepository : IRepository<Order, int>
    {
        IEnumerable<CustomerQueueModel> GetCustomerList();
        IEnumerable<CustomerQueueModel> GetCustomerSearchResult(CustomerQueueModel model);
        IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip);
    }
}
