/*
 * Entity holding one customer's credit profile: refactoring details, surcharge settings, credit
 * insurance and internal limits, credit rating and code with their dates, a review schedule, and
 * identifiers such as a DUNS number and stock symbol.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerCreditInsurance : BaseEntity
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Each bool flag, such as Refactored, Surcharge or CreditInsured, defaults to false.
        /// Related fields such as RefactoredCustomerNo or CreditInsuranceLimit are separate
        /// nullable values, and nothing here ties them to their flag.
        /// </summary>
        public bool Refactored { get; set; }
        public string RefactoredCustomerNo { get; set; }
        public Nullable<decimal> ApprovedLimit { get; set; }
        public Nullable<int> LineType { get; set; }
        public Nullable<int> RefactorCustomerType { get; set; }
        public bool Surcharge { get; set; }
        public bool SurchargeAgreement { get; set; }
        public Nullable<decimal> SurchargeFee { get; set; }
        public bool CreditInsured { get; set; }
        public Nullable<decimal> CreditInsuranceLimit { get; set; }
        public Nullable<decimal> RefactorClientLimit { get; set; }
        public Nullable<decimal> InternalCreditLimit { get; set; }
        public Nullable<decimal> CreditInsuranceClientLimit { get; set; }
        public string CreditRating { get; set; }
        public string Notes { get; set; }
        public Nullable<int> CreditCodeId { get; set; }
        /// <summary>
        /// The credit code, rating, expiration and review dates are independent nullable values,
        /// and nothing here requires NextReviewDate to fall after ReviewDate.
        /// </summary>
        public Nullable<System.DateTimeOffset> CreditCodeDate { get; set; }
        public string LimitSetBy { get; set; }
        public Nullable<System.DateTimeOffset> ExpirationDate { get; set; }
        public bool Statements { get; set; }
        public Nullable<System.DateTimeOffset> CreditRatingDate { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool AgingTransmission { get; set; }
        public Nullable<System.DateTimeOffset> ReviewDate { get; set; }
        public Nullable<System.DateTimeOffset> NextReviewDate { get; set; }
        public string DUNSNumber { get; set; }
        public string StockSymbol { get; set; }

        public virtual CustomerDetail CustomerDetail { get; set; }
    }
}
