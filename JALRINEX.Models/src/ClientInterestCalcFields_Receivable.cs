/*
 * Parallel to ClientInterestCalcField, holding rate, minimum rate, rate type, InterestCalcDays and
 * default-rate fields per report, pricing and date. It adds a collected funds rate with its type
 * and a collection-days value with its type. Unlike that class, it has no SubLoanSetupId and no
 * Sub-prefixed rates.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientInterestCalcFields_Receivable : BaseEntity 
    {
        public int Id { get; set; }
        public Nullable<int> ReportId { get; set; }
        public Nullable<int> PricingId { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<decimal> InterestRate { get; set; }
        public Nullable<decimal> MinimumInterestRate { get; set; }
        public Nullable<int> InterestRateType { get; set; }
        public Nullable<int> InterestCalcDays { get; set; }
        public Nullable<decimal> CollectedFundsRate { get; set; }
        public Nullable<int> CollectedFundsRateType { get; set; }
        public Nullable<int> CollectionDays { get; set; }
        public Nullable<int> CollectionDaysType { get; set; }
        public Nullable<decimal> DefaultRate { get; set; }
        public Nullable<bool> IsDefaultRate { get; set; }
    }
}
