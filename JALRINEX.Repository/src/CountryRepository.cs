/*
 * Saves and queries Countries rows through one Entity Framework context that the constructor
 * creates and also hands to the inherited base repository, so the base methods and this class's
 * own queries share it. Save chooses insert or update from the Id and commits through a UnitOfWork
 * wrapping that same context. The two duplicate checks let callers test whether a name or
 * abbreviation is already used by a record other than the one being edited. The lookup turns
 * active countries into text/value pairs.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using JALRINEX.Models;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of country repository
    /// </summary>
    public class CountryRepository : EntityFrameworkRepository<Countries, int>, ICountryRepository
    {

        #region Fields

        /// <summary>
        /// Assigned once in the constructor and also stored as the base DbContext, so Entities and
        /// the base class point at the same context instance.
        /// </summary>
        public DbContext Entities { get; set; }

        #endregion Fields

        #region constructors

        public CountryRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public void Save(Countries country)
        {
            using (var unitOfWork = new UnitOfWork(this.Entities))
            {
                // An Id above zero is treated as an existing row and updated; zero or a negative
                // Id is inserted, e.g. a new country with Id 0 goes to Create.
                if (country.Id > 0)
                {
                    this.Update(country);
                }
                else
                {
                    this.Create(country);
                }
                // Writes the pending insert or update before the unit of work is disposed at the
                // end of the using block.
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<Countries> GetCountryList()
        {
            return this.Get();
        }

        public IEnumerable<BaseLookup> GetCountriesForLookup()
        {
            // SqlFunctions.StringConvert runs in SQL and pads the number on the left, so Trim is
            // needed, e.g. Id 7 becomes "         7" and then "7"; the last OrderBy on text is the
            // ordering that holds.
            return this.Entities.Set<Countries>().Where(x => x.IsActive == true).OrderBy(x => x.Country)
                .Select(country => new BaseLookup
                {
                    text = country.Country,
                    value = SqlFunctions.StringConvert((decimal?)country.Id).Trim()
                }).OrderBy(x => x.text);
        }

        /// <summary>
        /// Returns true if the name is taken; id 0 means a new record and every row is checked,
        /// otherwise the row with that id is skipped so a record keeping its own name is not
        /// counted.
        /// </summary>
        public bool GetCountryByName(int id, string name)
        {
            var entity = this.Entities;
            if (id == 0)
                return entity.Set<Countries>().Any(x => x.Country.Equals(name));
            else
                return entity.Set<Countries>().Where(x => x.Id != id).Any(x => x.Country.Equals(name));
        }

        /// <summary>
        /// Same rule as the name check, applied to Abbreviation: id 0 checks all rows, any other id
        /// excludes that row.
        /// </summary>
        public bool GetCountryByAbbreviation(int id, string abbreviation)
        {
            var entity = this.Entities;
            if (id == 0)
                return entity.Set<Countries>().Any(x => x.Abbreviation.Equals(abbreviation));
            else
                return entity.Set<Countries>().Where(x => x.Id != id).Any(x => x.Abbreviation.Equals(abbreviation));
        }

        #endregion Methods
    }
}
