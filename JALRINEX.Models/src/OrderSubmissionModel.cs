using System.Collections.Generic;

namespace JALRINEX.Models
{
    /// <summary>
    /// A batch of orders submitted together for one client and customer, with the submitting
    /// user.
    /// </summary>
    public class OrderSubmissionModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public int? CreatedBy { get; set; }
        public List<OrderDetailModel> OrderList { get; set; }
    }
}
