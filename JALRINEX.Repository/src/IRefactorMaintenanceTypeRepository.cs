/*
 * Int-keyed RefactorMaintenanceType repository that adds only a lookup list taking a user id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IRefactorMaintenanceTypeRepository : IRepository<RefactorMaintenanceType, int>
    {
        IEnumerable<BaseLookup> GetLookup(int userId);
    }
}
