/*
 * Groups a client order form with the order history and pending order lists. The constructor
 * creates all three, so none starts null.
 */
namespace JALRINEX.Models
{
    public class OrderSetupModel
    {
        public OrderSetupModel()
        {
            this.ClientOrder = new ClientOrderModel();
            this.OrderHistory = new OrderHistoryListModel();
            this.OrderPending = new OrderPendingListModel();
        }

        public ClientOrderModel ClientOrder { get; set; }
        public OrderHistoryListModel OrderHistory { get; set; }
        public OrderPendingListModel OrderPending { get; set; }
    }
}
