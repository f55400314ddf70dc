/*
 * Estimated-fee figures for one participant loan on a date: advances, collections, adjustments,
 * funds employed, interest and the fee.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantEstimatedFee : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ParticipantId { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> ParticipantLoanTypeId { get; set; }
        public string ParticipantLoanNo { get; set; }
        public Nullable<System.DateTimeOffset> EstimatedFeeDate { get; set; }
        /// <summary>
        /// All amounts are decimal?, so C# arithmetic on them is lifted: Advances of 100 plus a
        /// null Collections gives null, not 100.
        /// </summary>
        public Nullable<decimal> Advances { get; set; }
        public Nullable<decimal> Collections { get; set; }
        public Nullable<decimal> Adjustments { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> InterestAmount { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }
}
