/*
 * One credit decision row. It carries client, customer and order identifiers, the ordered and
 * approved amounts, an action code with reason codes, a ship window, terms and credit line
 * details. IsMatched, MatchedCustomerId and MatchedOrderId hold a matching result, with an
 * ErrorMessage string beside them. The class has no logic.
 */
using System;

namespace JALRINEX.Models
{
    public class CreditDecision:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> BatchId { get; set; }
        public string GroupClientNo { get; set; }
        public string ClientNo { get; set; }
        public string IXRERIACustomerNo { get; set; }
        public string ClientCustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string ClientOrderNo { get; set; }
        public string IXRERIAReferenceNo { get; set; }
        public Nullable<decimal> OrderAmount { get; set; }
        public Nullable<decimal> ApprovedAmount { get; set; }
        public string ActionCode { get; set; }
        /// <summary>
        /// These are five fixed slots rather than a list, so a decision holds at most five reason
        /// codes and any unused slot stays null.
        /// </summary>
        public string ReasonCode1 { get; set; }
        public string ReasonCode2 { get; set; }
        public string ReasonCode3 { get; set; }
        public string ReasonCode4 { get; set; }
        public string ReasonCode5 { get; set; }
        public Nullable<System.DateTimeOffset> OrderReceiptDate { get; set; }
        public Nullable<System.DateTimeOffset> StartShipDate { get; set; }
        public Nullable<System.DateTimeOffset> EndShipDate { get; set; }
        public Nullable<int> Termdays { get; set; }
        public Nullable<decimal> CreditLineAmount { get; set; }
        public Nullable<int> CreditLineType { get; set; }
        public Nullable<int> CreditApproverNo { get; set; }
        public bool IsMatched { get; set; }
        /// <summary>
        /// These are nullable ids sitting beside a plain flag. This class does not keep IsMatched
        /// and these ids in step.
        /// </summary>
        public Nullable<int> MatchedCustomerId { get; set; }
        public Nullable<int> MatchedOrderId { get; set; }
        public bool IsUpdate { get; set; }
        public string ErrorMessage { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

    }
}
