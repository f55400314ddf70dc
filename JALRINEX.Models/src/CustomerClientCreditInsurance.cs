/*
 * Entity holding credit insurance and surcharge settings for one customer-client relationship. It
 * includes limits, approved orders, outstanding receivables and remaining limit, with audit
 * fields.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerClientCreditInsurance : BaseEntity
    {
        public int Id { get; set; }
        public int CustomerClientId { get; set; }
        public bool SurchargeAgreement { get; set; }
        public Nullable<decimal> SurchargeFee { get; set; }
        public Nullable<decimal> RefactorClientLimit { get; set; }
        public Nullable<decimal> CreditInsuranceClientLimit { get; set; }
        public Nullable<int> CreditCodeId { get; set; }
        public Nullable<decimal> ApprovedOrders { get; set; }
        public Nullable<decimal> OutstandingAR { get; set; }
        /// <summary>
        /// RemainingClientLimit is a stored value, and nothing in this type recalculates it when
        /// ApprovedOrders or OutstandingAR change.
        /// </summary>
        public Nullable<decimal> RemainingClientLimit { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual CustomerClientRelationship CustomerClientRelationship { get; set; }
    }
}
