/*
 * Declares saving eligibility criteria, reading them by a type and an id, and listing the criteria
 * types.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IEligibilityCriteria
    {
        ResponseModel SaveEligiblityCriteria(EligibilityCriteriaModel EligiblityCriteriaModel);

        EligibilityCriteriaModel GetEligibilityCriteria(int type, int id);

        IEnumerable<BaseLookup> GetEligibilityCriteriaTypes();
    }
}
