/*
 * Declares four customer aging queries that all take the same CustomerAgingModel search and return
 * CustomerAgingListModel rows, covering detail, client, invoice and export views.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerAgingRepository
    {
        IEnumerable<CustomerAgingListModel> getCustomerAgingDetail(CustomerAgingModel customerAgingSearch);

        IEnumerable<CustomerAgingListModel> getCustomerAgingClients(CustomerAgingModel customerAgingSearch);

        IEnumerable<CustomerAgingListModel> getCustomerAgingInvoices(CustomerAgingModel customerAgingSearch);

        IEnumerable<CustomerAgingListModel> getCustomerAgingExportData(CustomerAgingModel customerAgingSearch);
    }    
}
