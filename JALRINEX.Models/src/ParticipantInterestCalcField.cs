/*
 * Interest settings for one report and sub-loan on a date: rate, minimum rate, rate type code and
 * calc-day count.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantInterestCalcField : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ReportId { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        /// <summary>
        /// Date is DateTime?, unlike the DateTimeOffset dates elsewhere, so comparisons need a
        /// conversion.
        /// </summary>
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<decimal> InterestRate { get; set; }
        public Nullable<decimal> MinimumInterestRate { get; set; }
        public Nullable<int> InterestRateType { get; set; }
        public Nullable<int> InterestCalcDays { get; set; }
    }
}
