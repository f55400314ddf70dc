/*
 * Extends the int-keyed Invoice repository with non-factored views. The customer-level and
 * invoice-level lists both take the same NonFactoredInvoiceModel filter, and a customer name
 * lookup is provided for one client.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface INonFactoredInvoiceRepository :IRepository<Invoice, int>
    {
        IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel nonfactor);

        IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel nonfactor);

        IEnumerable<BaseLookupInt> GetCustomerNameList(int ClientId);
    }
}
