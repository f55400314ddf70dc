/*
 * Declares saving of EligiblityCriteria with an int result and retrieving one by a type and id
 * pair.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IEligibilityCriteriaRepository : IRepository<EligiblityCriteria, int>
    {
        int SaveEligiblityCriteria(EligiblityCriteria EligiblityCriteriaDetail);
        EligiblityCriteria GetEligibilityCriteria(int type, int id);
    }    
}
