/*
 * Saves and queries NonFactored records through one Entity Framework context created in the
 * constructor and also set as the base repository's DbContext. Save picks insert or update from
 * the Id and commits through a UnitOfWork over the same context. The name check tells callers
 * whether a reason code name is already used by a different record.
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
    /// Entity framework implementation of non factored repository
    /// </summary>
    public class NonFactoredRepository : EntityFrameworkRepository<NonFactored, int>, INonFactoredRepository
    {

        #region Fields

        public DbContext Entities { get; set; }

        #endregion Fields

        #region constructors

        public NonFactoredRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public void Save(NonFactored nonFactored)
        {
            using (var unitOfWork = new UnitOfWork(this.Entities))
            {
                // Positive Id means an existing record to update; 0 or less means a new one to
                // create.
                if (nonFactored.Id > 0)
                {
                    this.Update(nonFactored);
                }
                else
                {
                    this.Create(nonFactored);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<NonFactored> GetNonFactoredList()
        {
            return this.Get();
        }
        public bool GetNonFactoredByName(int id, string reasonCodeName)
        {
            var entity = this.Entities;
            // Returns true on a clash; id 0 checks every row, any other id skips the row being
            // edited, e.g. editing row 5 with its own name gives false.
            if (id == 0)
                return entity.Set<NonFactored>().Any(x => x.ReasonCodeName.Equals(reasonCodeName));
            else
                return entity.Set<NonFactored>().Where(x => x.Id != id).Any(x => x.ReasonCodeName.Equals(reasonCodeName));
        }

        #endregion Methods
    }


}
