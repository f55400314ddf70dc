/*
 * Declares data access for customer balances: reading a customer's balance list and the invoice
 * detail for one client and customer pair, and updating customer-client credit status one at a
 * time or in bulk.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerBalancesRepository
    {             
        int CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel cust);

        List<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId);

        List<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId, int CustomerId);

        int BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> cust);
    }
}
