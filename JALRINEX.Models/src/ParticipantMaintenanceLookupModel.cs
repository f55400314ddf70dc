/*
 * Groups three BaseLookup lists: actions, types and participants.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ParticipantMaintenanceLookupModel
    {
        public IEnumerable<BaseLookup> ActionList { get; set; }
        public IEnumerable<BaseLookup> Type { get; set; }
        public IEnumerable<BaseLookup> ParticipantList { get; set; }
    }
}
