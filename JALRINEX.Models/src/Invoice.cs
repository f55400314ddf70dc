/*
 * Describes one invoice owed by a customer. It holds the invoice number, dates, terms and amounts,
 * plus flag-and-detail groups for eligibility, chargeback and payment. It also carries audit
 * fields and references to the related chargeback, customer detail and assignment objects.
 */
namespace JALRINEX.Models
{
    public class Invoice : BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// CustomerId is a plain int and so always has a value, unlike AssignmentId and the other
        /// nullable ids.
        /// </summary>
        public int CustomerId { get; set; }
        public int? AssignmentId { get; set; }
        public int? DocumentType { get; set; }
        public string InvoiceNo { get; set; }
        public System.DateTimeOffset? InvoiceDate { get; set; }
        public System.DateTimeOffset? InvoiceDueDate { get; set; }
        public string PONumber { get; set; }
        public int? TermsId { get; set; }
        public decimal? DiscountPercent { get; set; }
        public int? ShippingId { get; set; }
        public string TrackingNo { get; set; }
        /// <summary>
        /// IsEligible is a separate bool, so it can disagree with InEligibleId and InEligibleDate;
        /// nothing in this class keeps the three in step.
        /// </summary>
        public bool IsEligible { get; set; }
        public int? InEligibleId { get; set; }
        public System.DateTimeOffset? InEligibleDate { get; set; }
        public decimal? InvoiceAmount { get; set; }
        public bool IsChargeBack { get; set; }
        public int? ChargeBackId { get; set; }
        public System.DateTimeOffset? ChargeBackDate { get; set; }
        public decimal? GrossAmount { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? PaidAmount { get; set; }
        public System.DateTimeOffset? PaidDate { get; set; }
        public bool IsPaid { get; set; }
        public int? PaymentType { get; set; }
        public int? PaymentTypeId { get; set; }
        public decimal? CashDiscount { get; set; }
        public bool IsOpenDiscount { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedBy { get; set; }
        public System.DateTimeOffset? CreatedOn { get; set; }
        public int? ModifiedBy { get; set; }
        public System.DateTimeOffset? ModifiedOn { get; set; }
        public bool IsVerified { get; set; }
    
        /// <summary>
        /// The virtual navigation objects start null; the class never fills them from the matching
        /// id properties itself.
        /// </summary>
        public virtual ClientChargeBack ClientChargeBack { get; set; }
        public virtual CustomerDetail CustomerDetail { get; set; }
        public virtual Assignment Assignment { get; set; }
    }
}
