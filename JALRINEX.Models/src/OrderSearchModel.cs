using System;

namespace JALRINEX.Models
{
    /// <summary>
    /// Filters for the order history procedure. ReportFilter picks the list ("OrderHistory",
    /// "OrderArchive" or "OrderPending") and must be set before the search runs.
    /// </summary>
    public class OrderSearchModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public int CodeId { get; set; }
        public int Status { get; set; }
        public string PONumber { get; set; }
        public string ClientLogNo { get; set; }
        public string CustomerNo { get; set; }
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public DateTimeOffset? OrderSubmitDate { get; set; }
        public DateTimeOffset? ShipDate { get; set; }
        public DateTimeOffset? CancelDate { get; set; }
        public decimal? FromAmount { get; set; }
        public decimal? ToAmount { get; set; }
        public string ReportFilter { get; set; }
    }
}
