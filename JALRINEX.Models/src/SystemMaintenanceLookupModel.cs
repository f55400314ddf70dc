/*
 * Carries the rate type and month lookup lists for system maintenance screens.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class SystemMaintenanceLookupModel
    {
            public IEnumerable<BaseLookup> RateTypeList { get; set; }
            public IEnumerable<BaseLookup> MonthList { get; set; }
    }
}
