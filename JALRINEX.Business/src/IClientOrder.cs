/*
 * Declares client order operations: the full order list, customer searches that return order
 * models by filter model or by integer key, and saving one order detail model.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IClientOrder
    {
        IEnumerable<ClientOrderModel> GetClientOrderList();

        IEnumerable<ClientOrderModel> GetCustomerFilteredList(ClientOrderCustomerFilteredModel SearchValue);

        IEnumerable<ClientOrderModel> SelectCustomerByName(int customerName);

        IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId);

        ResponseModel Save(ClientOrderDetailModel model);

    }
}
