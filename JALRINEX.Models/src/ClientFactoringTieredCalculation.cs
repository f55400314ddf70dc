/*
 * Entity row for a tiered factoring commission for one client and sub loan in a given year and
 * month. It holds assignment totals, a cumulative assignment, the rate applied and the resulting
 * charge. All are nullable and stored as given; nothing is computed here.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientFactoringTieredCalculation : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> SubloanSetupId { get; set; }
        public Nullable<int> Year { get; set; }
        public Nullable<int> Month { get; set; }
        public Nullable<int> MonthCount { get; set; }
        public Nullable<decimal> TotalAssignment { get; set; }
        public Nullable<decimal> TotalNonFactored { get; set; }
        public Nullable<decimal> CummAssignment { get; set; }
        public Nullable<decimal> CommissionRate { get; set; }
        public Nullable<decimal> CommissionCharge { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
    }
}
