using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    /// <summary>
    /// Lookups and invoice selection for applying client cash.
    /// </summary>
    public interface IClientCash
    {

        /// <summary>
        /// Gets the payment list.
        /// </summary>
        /// <returns>Cash Management Payment Head LookUp</returns>
        ClientCashLookupModel GetClientCashLookup();

        /// <summary>
        /// Filters Client Customer by Id LookUp
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <returns>The result of Client Maintenance ClientLookup.</returns>
        ClientMaintenanceClientLookupModel GetCustomerbyClient(int clientId);

        /// <summary>
        /// Gets the invoicefor cash application.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="invoiceNo">The invoice no.</param>
        /// <returns>The invoice for cash application.</returns>
        IEnumerable<ClientCashInvoiceModel> GetInvoiceforCashApplication(int clientId, int customerId, string invoiceNo="");



    }
}
