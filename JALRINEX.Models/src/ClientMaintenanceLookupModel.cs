/*
 * Holds the action and client dropdown lists for client maintenance.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientMaintenanceLookupModel
    {
        public IEnumerable<BaseLookup> ActionList { get; set; }
        public IEnumerable<BaseLookup> ClientList { get; set; }
    }
}
