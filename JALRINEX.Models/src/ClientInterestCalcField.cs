/*
 * Entity row holding the interest settings for one sub loan on a date: rate, minimum rate, rate
 * type, InterestCalcDays, and a default rate with its IsDefaultRate switch. A second set of
 * Sub-prefixed rate fields sits alongside them. ReportId and PricingId are optional links kept as
 * plain ints.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientInterestCalcField : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ReportId { get; set; }
        public Nullable<int> PricingId { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<decimal> InterestRate { get; set; }
        public Nullable<decimal> MinimumInterestRate { get; set; }
        public Nullable<int> InterestRateType { get; set; }
        public Nullable<int> InterestCalcDays { get; set; }
        public Nullable<decimal> DefaultRate { get; set; }
        public Nullable<bool> IsDefaultRate { get; set; }
        public Nullable<decimal> SubInterestRate { get; set; }
        public Nullable<int> SubInterestRateType { get; set; }
        public Nullable<decimal> SubMinimumInterestRate { get; set; }
    }
}
