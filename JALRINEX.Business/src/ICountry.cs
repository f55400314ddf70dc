/*
 * Declares country maintenance: saving a model, listing all countries, and returning them as
 * BaseLookup entries.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICountry
    {
        ResponseModel Save(CountryModel country);

        IEnumerable<CountryModel> GetCountryList();

        IEnumerable<BaseLookup> GetCountriesForLookup();
    }
}
