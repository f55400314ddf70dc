using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Credit order storage and the steps that move an order along.
    /// </summary>
    public interface IOrderRepository : IRepository<Order, int>
    {
        /// <summary>
        /// Processing details for one pair of customer and client.
        /// </summary>
        OrderProcessModel GetOrderProcessDetail(int customerId, int clientId);
        void Save(IEnumerable<Order> OrderList);

        int Save(Order order);

        /// <summary>
        /// Loads the customer order the credit screen works on.
        /// </summary>
        CreditOrderModel GetCustomerOrder();

        /// <summary>
        /// Sets both the status and the IXRERIA sent flag of a single order at once.
        /// </summary>
        void UpdateOrder(int orderStatus, int orderSentToIXRERIA, int orderId);

        /// <summary>
        /// Links an existing customer to an order.
        /// </summary>
        void AssignCustomer(int customerId, int orderId);      

        void deleteOrderList(CustomerQueueDeleteModel OrderIds);

        string GetJALRINEXDesissionNo();

        /// <summary>
        /// Updates the IXRERIA sent flag; it takes no ids.
        /// </summary>
        void UpdateOrderSentToIXRERIAFlag();
    }
}
