/*
 * Declares one participant fee type lookup filtered by an adjustment type id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IFeeTypeRepository : IRepository<FeeType, int>
    {
        IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int AdjustmentTypeId);
    }
}
