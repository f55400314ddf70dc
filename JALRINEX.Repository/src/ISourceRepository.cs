/*
 * Int-keyed Source repository that adds save, a full list, and a bool name check taking an id and
 * a name.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ISourceRepository :IRepository<Source, int>
    {
        void Save(Source source);
       IEnumerable<Source> GetSourceList();

        bool GetSourceByName(int id, string sourceName);
    }
}
