/*
 * Declares saving of ClientMaintenanceType records, a bool test on a type id, and a per-user
 * lookup list of maintenance types.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientMaintenanceTypeRepository : IRepository<ClientMaintenanceType, int>
    {
        void Save(ClientMaintenanceType model);
        bool IsMaintenanceType(int maintenanceTypeId);
        IEnumerable<BaseLookup> GetClientMaintenanceLookupbyUser(int userId);
    }
}
