/*
 * Declares invoice date aging queries. Four share the InvoiceDateAgingSearchModel input and return
 * ARAgingListModel rows at client, customer, invoice and export level, while
 * GetCustomerAgingByInvoiceDate takes no input and returns its own model.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IInvoiceDateAgingRepository
    {
        IEnumerable<ARAgingListModel> getInvoiceDateAgingClientDetail(InvoiceDateAgingSearchModel invDateAgingSearch);
        IEnumerable<ARAgingListModel> getInvoiceDateAgingCustomerDetail(InvoiceDateAgingSearchModel invDateAgingSearch);

        IEnumerable<ARAgingListModel> getInvoiceDateAgingInvoiceDetail(InvoiceDateAgingSearchModel invDateAgingSearch);

        IEnumerable<ARAgingListModel> getInvoiceDateAgingExportData(InvoiceDateAgingSearchModel invDateAgingSearch);

        IEnumerable<CustomerAgingByInvoiceDateModel> GetCustomerAgingByInvoiceDate();
    }
}
