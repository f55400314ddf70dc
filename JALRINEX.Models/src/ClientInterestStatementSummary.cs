/*
 * Entity row summarising interest for one client sub loan on an interest date: rate, minimum
 * interest, collected funds rate, clearance days, interest fees, and totals of minimum interest
 * and collected funds rate. It has the same keys as ClientInterestStatementReport, with
 * SubloanTypeId cased differently.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientInterestStatementSummary: BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> SubloanTypeId { get; set; }
        public string SubLoanNo { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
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
