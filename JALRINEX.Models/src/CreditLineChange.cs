/*
 * One credit line change row. It holds an extract date, client and customer numbers, the customer
 * name and address, a reported line amount, a withdrawal code and ARBalance. These are followed by
 * the matched values and the new line type values. It holds data only.
 */
using System;

namespace JALRINEX.Models
{
    public class CreditLineChange:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> BatchId { get; set; }
        public Nullable<System.DateTimeOffset> DateOfExtract { get; set; }
        public string ClientGroupNo { get; set; }
        public string ClientNo { get; set; }
        public string IXRERIACustomerNo { get; set; }
        public string ClientCustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress1 { get; set; }
        public string CustomerAddress2 { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerState { get; set; }
        public string CustomerZipCode { get; set; }
        public Nullable<decimal> CreditLineAmount { get; set; }
        public string CreditWithdrawnCode { get; set; }
        public Nullable<decimal> ARBalance { get; set; }
        public bool IsMatched { get; set; }
        public Nullable<int> MatchedCustomerId { get; set; }
        /// <summary>
        /// The Matched and New values sit side by side as plain ids, amounts and names, with no
        /// navigation to a line type object.
        /// </summary>
        public Nullable<int> MatchedLineTypeId { get; set; }
        public Nullable<decimal> MatchedLineAmount { get; set; }
        public string MatchedCreditCodeName { get; set; }
        public Nullable<int> NewLineTypeId { get; set; }
        public string NewCreditCodeName { get; set; }
        /// <summary>
        /// These are two separate flags. Nothing here sets either one by comparing CreditLineAmount
        /// with MatchedLineAmount, so each must be set by the code that fills the row.
        /// </summary>
        public bool IsLineAmountChanged { get; set; }
        public bool IsLineAmountUpdated { get; set; }
        public string ErrorMessage { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

    }
}
