/*
 * Declares non-factored invoice queries: customer and invoice lists filtered by the same
 * NonFactoredInvoiceModel, and a customer name lookup per client id.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface INonFactoredInvoice
    {
        IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel nonfactor);

        IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel nonfactor);

        IEnumerable<BaseLookupInt> GetCustomerNameList(int ClientId);
    }
}
