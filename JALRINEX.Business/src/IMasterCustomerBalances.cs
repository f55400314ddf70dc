/*
 * Declares master customer balance operations: balance and invoice detail lists returned as List,
 * and a credit status update for one model or a sequence of them.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IMasterCustomerBalances
    {
        ResponseModel CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel custcode);

        List<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId);

        List<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId, int CustomerId);

        ResponseModel BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> custcode);
    }
}
