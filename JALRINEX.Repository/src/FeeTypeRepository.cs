/*
 * Builds an active fee-type lookup list for one adjustment type, reading the ParticipantFeeType
 * set rather than the repository's own FeeType entity.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    public class FeeTypeRepository : EntityFrameworkRepository<FeeType, int>, IFeeTypeRepository
    {
        public DbContext Entities { get; set; }
        public FeeTypeRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int AdjustmentTypeId)
        {
            // The query is returned without being run, so it executes when enumerated and needs
            // Entities to still be open. Rows are sorted by name after projection.
            return Entities.Set<ParticipantFeeType>().Where(x => x.IsActive == true && x.AdjustmentTypeId== AdjustmentTypeId)
                .Select(feeType => new BaseLookupInt
                {
                    text = feeType.FeeTypeName,
                    value = feeType.Id,
                })
                .OrderBy(x => x.text);
        }
    }
}
