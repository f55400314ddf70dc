/*
 * Declares order operations: submit an OrderSubmissionModel for a ResponseModel, fetch a
 * CreditOrderModel without input, and set a sent flag.
 */
using System.Transactions;
using System.Web;
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using WinSCP;


namespace JALRINEX.Business
{
    public interface IOrder
    {
        ResponseModel SubmitOrder(OrderSubmissionModel OrderDetail);
        CreditOrderModel GetCustomerOrder();

        void UpdateOrderSentToIXRERIAFlag();
    }
}
