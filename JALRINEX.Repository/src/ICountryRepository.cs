/*
 * Declares saving, listing and lookup of Countries records, with separate bool tests on name and
 * abbreviation that each also take an id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICountryRepository : IRepository<Countries, int>
    {
        void Save(Countries country);
        IEnumerable<Countries> GetCountryList();
        bool GetCountryByName(int id, string name);
        bool GetCountryByAbbreviation(int id, string abbreviation);
        IEnumerable<BaseLookup> GetCountriesForLookup();
    }
}
