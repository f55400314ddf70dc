/*
 * Groups five BaseLookup lists for the client pricing screen, so one object carries them all.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    /// <summary>
    /// The lookup lists of the client pricing screen.
    /// </summary>
    public class PricingLookupModel
    {
        /// <summary>
        /// Nothing here creates these lists, so each stays null until a caller assigns it.
        /// </summary>
        public IEnumerable<BaseLookup> RateTypeList { get; set; }
        public IEnumerable<BaseLookup> TimeIntervalList { get; set; }
        public IEnumerable<BaseLookup> CollectionDaysTypeList { get; set; }
        public IEnumerable<BaseLookup> AdvanceRateFeeTypeList { get; set; }
        public IEnumerable<BaseLookup> InterestCalDaysList { get; set; }
    }
}
