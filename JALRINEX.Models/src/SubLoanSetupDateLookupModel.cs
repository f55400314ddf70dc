/*
 * Holds seven BaseLookup sequences that a sub loan setup date form can bind to its pickers; each
 * stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class SubLoanSetupDateLookupModel
    {
        public IEnumerable<BaseLookup> WeekList { get; set; }
        public IEnumerable<BaseLookup> WeekDaysList { get; set; }
        public IEnumerable<BaseLookup> ReminderList { get; set; }
        public IEnumerable<BaseLookup> MonthList { get; set; }
        public IEnumerable<BaseLookup> MonthDaysList { get; set; }
        public IEnumerable<BaseLookup> MonthDaysListwithLast { get; set; }
        public IEnumerable<BaseLookup> HowOften { get; set; }
    }
}
