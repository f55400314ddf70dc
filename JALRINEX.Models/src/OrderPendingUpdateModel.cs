using System.Collections.Generic;

namespace JALRINEX.Models
{
    /// <summary>
    /// Decisions taken on the pending orders page: one reason per order, and the deciding user.
    /// </summary>
    public class OrderPendingUpdateModel
    {
        public List<UpdateOrderReason> OrderList { get; set; }
        public int? ModifiedBy { get; set; }
    }
}
