using System.Collections.Generic;

namespace JALRINEX.Models
{
    /// <summary>
    /// A client's number together with a lookup list for that client (its sub-loans or
    /// customers).
    /// </summary>
    public class ClientMaintenanceClientLookupModel
    {
        public string ClientNo { get; set; }
        public IEnumerable<BaseLookup> LookupList { get; set; }
    }
}
