/*
 * Int-keyed ParticipantMaintenanceType repository that adds save and a lookup list taking a user
 * id.
 */
using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    public interface IParticipantMaintenanceTypeRepository : IRepository<ParticipantMaintenanceType, int>
    {
        void Save(ParticipantMaintenanceType model);
        IEnumerable<BaseLookup> GetLookup(int userId);
    }
}
