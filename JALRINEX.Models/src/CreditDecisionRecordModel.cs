/*
 * Holds one credit decision line. It carries client, customer and order identifiers, order and
 * approved amounts, an action code with five reason codes, ship dates and terms, and credit line
 * data. It also records whether the line matched a customer and order, plus an update flag and
 * error text.
 */
namespace JALRINEX.Models
{
    public class CreditDecisionRecordModel
    {
        public int Id { get; set; }
        public int? BatchId { get; set; }
        public string GroupClientNo { get; set; }
        public string ClientNo { get; set; }
        public string IXRERIACustomerNo { get; set; }
        public string ClientCustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string ClientOrderNo { get; set; }
        public string IXRERIAReferenceNo { get; set; }
        public decimal? OrderAmount { get; set; }
        public decimal? ApprovedAmount { get; set; }
        public string ActionCode { get; set; }
        /// <summary>
        /// Five fixed reason code slots, kept as plain strings with no validation here.
        /// </summary>
        public string ReasonCode1 { get; set; }
        public string ReasonCode2 { get; set; }
        public string ReasonCode3 { get; set; }
        public string ReasonCode4 { get; set; }
        public string ReasonCode5 { get; set; }
        public System.DateTimeOffset? OrderReceiptDate { get; set; }
        public System.DateTimeOffset? StartShipDate { get; set; }
        public System.DateTimeOffset? EndShipDate { get; set; }
        public int? Termdays { get; set; }
        public decimal? CreditLineAmount { get; set; }
        public int? CreditLineType { get; set; }
        public int? CreditApproverNo { get; set; }
        /// <summary>
        /// Non-nullable flag; the matched customer and order ids below are nullable and can be null
        /// when nothing matched.
        /// </summary>
        public bool IsMatched { get; set; }
        public int? MatchedCustomerId { get; set; }
        public int? MatchedOrderId { get; set; }
        public bool IsUpdate { get; set; }
        /// <summary>
        /// Holds free text describing a problem with this record.
        /// </summary>
        public string ErrorMessage { get; set; }
        public int? CreatedBy { get; set; }
    }
}
