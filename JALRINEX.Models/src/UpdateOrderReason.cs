namespace JALRINEX.Models
{
    /// <summary>
    /// One pending order's decision: the chosen reason code and, for an approving code, the
    /// approved amount.
    /// </summary>
    public class UpdateOrderReason
    {
        public int OrderId { get; set; }
        public int ReasonId { get; set; }
        public decimal? ApprovedAmount { get; set; }
    }
}
