/*
 * Validates and saves country records, and reads them back as a list sorted by name or as lookup
 * entries, all through the injected country repository.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using JALRINEX.Repository;
    using System.Collections.Generic;
    using System.Linq;

    public class Country : BaseBusiness, ICountry
    {
        public ICountryRepository Repository { get; set; }

        public Country(ICountryRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// The name is checked before the abbreviation, so a record that clashes on both gets only
        /// the name message. Either clash returns Status 0 and saves nothing. The record's Id is
        /// passed into each check along with the value.
        /// </summary>
        public ResponseModel Save(CountryModel country)
        {
            if (Repository.GetCountryByName(country.Id, country.Country))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.CountryNameExists, Status = 0 };
            }
            else if (Repository.GetCountryByAbbreviation(country.Id, country.Abbreviation))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.CountryAbbExists, Status = 0 };
            }

            Countries c = EntityMapper.Map(country);
            Repository.Save(c);

            // The returned Id comes from the incoming model, not from the saved entity. An Id of 0
            // picks the "saved" wording; any other Id picks "updated".
            return new ResponseModel() { Id = country.Id, Message = "Country " + (country.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
        }

        public IEnumerable<CountryModel> GetCountryList()
        {
            return Repository.GetCountryList().Select(country => new CountryModel()
            {
                Id = country.Id,
                Country = country.Country,
                Abbreviation = country.Abbreviation,
                IsActive = country.IsActive
            }
            ).OrderBy(x => x.Country).ToList();
        }

        public IEnumerable<BaseLookup> GetCountriesForLookup()
        {
            return Repository.GetCountriesForLookup();
        }
    }
}
