/*
 * Lists the active participant adjustment types as text/value lookup pairs sorted by name,
 * querying a JALRINEX context that the instance creates and gives to the base repository.
 */
using JALRINEX.Models;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class AdjustmentTypeRepository : EntityFrameworkRepository<AdjustmentType, int>, IAdjustmentTypeRepository
    {
        public DbContext Entities { get; set; }

        public AdjustmentTypeRepository() 
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<BaseLookupInt> GetParticipantAdjustmentType()
        {
            // Inactive types are filtered out before the projection, and the query runs only when
            // the result is enumerated.
            return Entities.Set<ParticipantAdjustmentType>().Where(x => x.IsActive == true).Select(adjustmentType =>
           new BaseLookupInt
           {
               text = adjustmentType.ParticipantAdjustmentTypeName,
               value = adjustmentType.Id
           }).OrderBy(x => x.text);
        }
    }
}
