/*
 * Saves and queries IneligibleCode rows through one Entity Framework context created in the
 * constructor and shared with the inherited base repository. Save inserts or updates depending on
 * the Id and commits through a UnitOfWork over that context. The name check reports whether
 * another record already uses a name, and the lookup lists active codes as text/integer pairs.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of ineligible code repository
    /// </summary>
    public class IneligibleCodeRepository : EntityFrameworkRepository<IneligibleCode,int>, IIneligibleCodeRepository
    {

        #region Fields

        public DbContext Entities { get; set; }

        #endregion Fields

        #region constructors

        public IneligibleCodeRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public void Save(IneligibleCode ineligibleCode)
        {
            using (var unitOfWork = new UnitOfWork(this.Entities))
            {
                // Id greater than zero updates an existing row; zero or below creates a new one.
                if (ineligibleCode.Id > 0)
                {
                    this.Update(ineligibleCode);
                }
                else
                {
                    this.Create(ineligibleCode);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<IneligibleCode> GetIneligibleCodeList()
        {
            return this.Get();
        }

        public bool GetIneligibleCodeByName(int id, string ineligibleCodeName)
        {
            var entity = this.Entities;
            // True when the name is already used; with id 0 all rows count, otherwise the record
            // with that id is left out so editing it without renaming is not a clash.
            if (id == 0)
                return entity.Set<IneligibleCode>().Any(x => x.IneligibleCodeName.Equals(ineligibleCodeName));
            else
                return entity.Set<IneligibleCode>().Where(x => x.Id != id).Any(x => x.IneligibleCodeName.Equals(ineligibleCodeName));
        }

        public IEnumerable<BaseLookupInt> GetIneligibleCodeLookup()
        {
            // Unlike the country lookup, the value is the integer Id, so no string conversion is
            // needed; names are trimmed and the final OrderBy sorts on the trimmed text.
            return this.Entities.Set<IneligibleCode>().Where(x => x.IsActive == true).OrderBy(clnt => clnt.IneligibleCodeName)
                .Select(clnt => new BaseLookupInt()
                {
                    text = clnt.IneligibleCodeName.Trim(),
                    value = clnt.Id
                }).OrderBy(x => x.text);
        }

        #endregion Methods
    }

}
