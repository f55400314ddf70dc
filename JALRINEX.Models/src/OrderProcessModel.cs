namespace JALRINEX.Models
{
    /// <summary>
    /// What an order decision needs to know about a client and customer: their numbers, the
    /// customer's credit line and limits, and the outstanding and approved order totals.
    /// </summary>
    public class OrderProcessModel
    {
        public string ClientNo { get; set; }
        public string CustomerNo { get; set; }
        public string JALRINEXDecisionNo { get; set; }
        public string LineType { get; set; }
        public string RefactorCreditCode { get; set; }
        public bool NewCustomer { get; set; }
        public bool CustomerRelationship { get; set; }
        public bool RefactorCustomer { get; set; }
        public decimal? RefactorApprovedLimit { get; set; }
        public decimal? RefactorClientLimit { get; set; }
        public decimal? ApprovedOrders { get; set; }
        public decimal? OutStandingAR { get; set; }
        public int? YLineCodeId { get; set; }
    }
}
