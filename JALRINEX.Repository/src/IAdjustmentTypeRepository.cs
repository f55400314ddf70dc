/*
 * Extends the int-keyed IRepository for AdjustmentType with one method that returns participant
 * adjustment types as BaseLookupInt entries.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IAdjustmentTypeRepository : IRepository<AdjustmentType, int>
    {
        IEnumerable<BaseLookupInt> GetParticipantAdjustmentType();
    }
}
