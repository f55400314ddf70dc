/*
 * Declares two loan adjustment lookups; the fee type lookup is narrowed by an adjustment type id.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface IClientLoanAdjustment
    {
        IEnumerable<BaseLookup> GetAdjustmentTypeLookup();

        IEnumerable<BaseLookup> GetFeeTypeLookup(int AdjustmentTypeId);
    }
}
