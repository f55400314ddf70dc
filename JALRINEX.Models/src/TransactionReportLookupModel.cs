/*
 * Bundles four lookup lists, for clients, participants, fee types and transaction types, for
 * transaction report filters.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class TransactionReportLookupModel
    {
        public IEnumerable<BaseLookup> ClientList { get; set; }
        public IEnumerable<BaseLookup> ParticipantList { get; set; }
        public IEnumerable<BaseLookup> FeeTypeList { get; set; }
        public IEnumerable<BaseLookup> TransactionTypeList { get; set; }
    }
}
