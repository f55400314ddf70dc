/*
 * Entity holding one estimated fee row for a client and sub-loan. It stores the period figures
 * (sales, advances, collections, adjustments, funds employed, interest and commission) beside the
 * resulting EstimatedFee, and no computation happens here.
 */
using System;

namespace JALRINEX.Models
{
    public  class ClientEstimatedFee : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> SubLoanTypeId { get; set; }
        public string SubLoanNo { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        public Nullable<DateTimeOffset> EstimatedFeeDate { get; set; }
        public Nullable<decimal> Sales { get; set; }
        public Nullable<decimal> Advances { get; set; }
        public Nullable<decimal> Collections { get; set; }
        public Nullable<decimal> Adjustments { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> InterestAmount { get; set; }
        public Nullable<decimal> FactoringCommissionMTD { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
        /// <summary>
        /// IsMasterLoan is non-nullable, so a row created without setting it reads false.
        /// </summary>
        public bool IsMasterLoan { get; set; }
        
    
    }
}
