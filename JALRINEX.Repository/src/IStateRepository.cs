/*
 * Int-keyed States repository that adds save and a full list. It also has bool checks by name and
 * by abbreviation, each paired with an id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IStateRepository : IRepository<States, int>
    {
        void Save(States state);
        IEnumerable<States> GetStateList();

        bool GetStateByName(int id, string name);

        bool GetStateByAbbreviation(int id, string abbreviation);
    }
}
