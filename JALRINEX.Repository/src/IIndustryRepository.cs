/*
 * Declares saving and listing of Industry records plus a bool name test that also takes an id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IIndustryRepository : IRepository<Industry, int>
    {
        void Save(Industry industry);

        IEnumerable<Industry> GetIndustryList();

        bool GetIndustryByName(int id, string type);
    }    
}
