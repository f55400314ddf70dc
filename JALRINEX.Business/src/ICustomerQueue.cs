/*
 * Declares customer queue operations: listing and searching queue entries, a master customer
 * search by name, phone and city-state-zip strings, assigning numbers, creating customers, DBA
 * setup, and deleting orders via a delete model.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICustomerQueue
    {
        IEnumerable<CustomerQueueModel> GetCustomerList();

        ResponseModel AssignCustomerNo(CustomerQueueModel model);

        IEnumerable<CustomerQueueModel> GetCustomerSearchResult(CustomerQueueModel model);

        IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip);

        ResponseModel CreateCustomer(CustomerQueueModel model);

        ResponseModel deleteOrderList(CustomerQueueDeleteModel OrderIds);

        ResponseModel CustomerSetupAsDBA(CustomerQueueModel model);

    }
}
