/*
 * Declares read queries over ClientOrderModel entries: the full list, a filtered list from a
 * search model, and customer lookups. SelectCustomerByName and SelectCustomerByNumber both take an
 * int.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientOrderRepository : IRepository<ClientOrderModel, int>
    {
        IEnumerable<ClientOrderModel> GetClientOrderList();
        IEnumerable<ClientOrderModel> GetCustomerFilteredList(ClientOrderCustomerFilteredModel SearchValue);
        IEnumerable<ClientOrderModel> SelectCustomerByName(int customerName);
        IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId);
    }
}
