/*
 * Holds the two dropdown option lists used by the client cash form.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientCashLookupModel
    {
        public IEnumerable<BaseLookup> ReceivedFromList { get; set; }
        public IEnumerable<BaseLookup> ReasonCodeList { get; set; }
    }
}
