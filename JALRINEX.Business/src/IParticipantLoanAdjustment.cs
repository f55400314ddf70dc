/*
 * Declares an adjustment type lookup and a fee type lookup that takes an adjustment type id, both
 * returned as BaseLookupInt lists.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;

namespace JALRINEX.Business
{
    public interface IParticipantLoanAdjustment
    {
        IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int AdjustmentTypeId);
        IEnumerable<BaseLookupInt> GetParticipantAdjustmentTypeLookup();
    }
}
