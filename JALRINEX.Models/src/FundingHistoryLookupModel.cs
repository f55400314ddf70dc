/*
 * Holds the fee type and client dropdown lists for funding history.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class FundingHistoryLookupModel
    {
        public IEnumerable<BaseLookup> FeeTypeList { get; set; }
        public IEnumerable<BaseLookup> ClientList { get; set; }
    }
}
