/*
 * Interest statement summary for a participant loan on a date: rates, minimum interest,
 * collected-funds rate, clearance days, interest fees and their totals, plus a master-loan flag.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantInterestStatementSummary : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ParticipantId { get; set; }
        public Nullable<int> ClientId { get; set; }
        /// <summary>
        /// Spelled ParticipantloanTypeId, unlike ParticipantLoanTypeId in the report class; code
        /// matching members by case-sensitive name treats the two as different.
        /// </summary>
        public Nullable<int> ParticipantloanTypeId { get; set; }
        public string ParticipantLoanNo { get; set; }
        public Nullable<System.DateTimeOffset> InterestDate { get; set; }
        public Nullable<decimal> InterestRate { get; set; }
        public Nullable<decimal> MinimumInterest { get; set; }
        public Nullable<decimal> CollectedFundsRate { get; set; }
        public Nullable<int> ClearanceDays { get; set; }
        public Nullable<decimal> InterestFees { get; set; }
        public Nullable<decimal> TotalMinimumInterest { get; set; }
        public Nullable<decimal> TotalCollectedFundsRate { get; set; }
        public bool IsMasterLoan { get; set; }
    }
}
