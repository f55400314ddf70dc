/*
 * Entity for one scheduled date rule of a sub-loan: a date type, an optional start and end, a
 * frequency string, reminder days and optional week, month and settlement fields. The integer
 * SubLoanSetupId and the SubLoanSetup reference are separate auto-properties, so setting one does
 * not change the other.
 */
using System;

namespace JALRINEX.Models
{
    public class SubLoanSetupDate : BaseEntity
    {
        public int Id { get; set; }
        public int SubLoanSetupId { get; set; }
        public int DateType { get; set; }
        public Nullable<System.DateTimeOffset> StartDate { get; set; }
        public Nullable<System.DateTimeOffset> EndDate { get; set; }
        public string HowOften { get; set; }
        /// <summary>
        /// Non-nullable, so an unset reminder reads 0 days.
        /// </summary>
        public int DaysToRemind { get; set; }
        public Nullable<int> Week { get; set; }
        public Nullable<int> WeekDay { get; set; }
        public Nullable<int> Month { get; set; }
        public Nullable<int> MonthDay { get; set; }
        public Nullable<int> MonthDay2 { get; set; }
        public Nullable<System.DateTimeOffset> SettlementDate { get; set; }
        public Nullable<System.DateTimeOffset> SettlementDate2 { get; set; }
        public string QuarterlyDates { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual SubLoanSetup SubLoanSetup { get; set; }
    }
}
