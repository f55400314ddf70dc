/*
 * Reads and writes BDO records through an Entity Framework context created in the constructor.
 * Save chooses between insert and update by Id and commits through a unit of work. The list
 * methods join each BDO to its Source to build BDOModel rows, and the grid variant also sorts and
 * pages them. The other lookups filter by source and check whether a name is already taken within
 * a source.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Transactions;

namespace JALRINEX.Repository
{
    public class BDORepository : EntityFrameworkRepository<BDO, int>, IBDORepository
    {
        public System.Data.Entity.DbContext Entities { get; set; }
        public BDORepository()
        {
            Entities = new JALRINEXEntities();
            // The same context is assigned to the inherited property as well, so the inherited
            // members and the queries here share one context.
            DbContext = Entities;
        }

        public void Save(BDO BDO)
        {

            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // An Id above zero counts as an existing row, and zero or a negative Id inserts a
                // new one.
                if (BDO.Id > 0)
                {
                    // Update instance.
                    this.Update(BDO, true);
                }
                else
                {
                    // Insert record.
                    this.Create(BDO);
                }

                unitOfWork.SaveChanges();
            }
        }


        public IEnumerable<BDOModel> GetBDOList()
        {
            var query = from bdo in Entities.Set<BDO>()
                        join source in Entities.Set<Source>() on bdo.SourceId equals source.Id
                        select new BDOModel() { Id = bdo.Id, SourceId = bdo.SourceId, SourceName = source.SourceName, BDOName = bdo.BDOName,
                            ActiveText = bdo.IsActive > 0 ? "true" : "false", IsActive=bdo.IsActive > 0 ? true : false
                        };

            return query;
        }

        public IEnumerable<BDOModel> GetBDOListGrid(GridParameters gridparam)
        {
            try
            {
                // This is the number of rows to skip: PageNo 3 with PageSize 10 skips 20, and
                // PageNo 0 or 1 skips none.
                int pageNo = gridparam.PageNo > 1 ? ((gridparam.PageNo - 1) * gridparam.PageSize) : 0;

                var query = from bdo in Entities.Set<BDO>()
                            join source in Entities.Set<Source>() on bdo.SourceId equals source.Id
                            select new BDOModel()
                            {
                                Id = bdo.Id,
                                SourceId = bdo.SourceId,
                                SourceName = source.SourceName,
                                BDOName = bdo.BDOName,
                                ActiveText = bdo.IsActive > 0 ? "true" : "false",
                                IsActive = bdo.IsActive > 0 ? true : false
                            };

                // Ordering comes before Skip and Take so each page is a slice of the sorted rows;
                // an unknown column or direction throws ArgumentException here.
                query = query.OrderBy(BuildOrdering(gridparam.SortColumnName, gridparam.SortType));
                query = query.Skip(pageNo).Take(gridparam.PageSize);
                var data = query.ToList();

                return query;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static string BuildOrdering(string sortColumnName, string sortType)
        {
            var column = (sortColumnName ?? string.Empty).Trim();
            // The column is matched to a BDOModel property name without regard to case, and the
            // property's own spelling is used, so "sourcename" with "DESC" becomes "SourceName
            // DESC".
            var property = typeof(BDOModel).GetProperties()
                .FirstOrDefault(p => string.Equals(p.Name, column, StringComparison.OrdinalIgnoreCase));
            if (property == null)
                throw new ArgumentException("Unknown sort column.", "sortColumnName");

            var direction = (sortType ?? string.Empty).Trim();
            // An empty or null direction is allowed and passes through as empty.
            if (direction.Length > 0 &&
                !new[] { "asc", "desc", "ascending", "descending" }.Contains(direction, StringComparer.OrdinalIgnoreCase))
                throw new ArgumentException("Unknown sort direction.", "sortType");

            return property.Name + " " + direction;
        }

        public IEnumerable<BDO> GetBDObySourceId(int sourceId)
        {
            var query = from x in Entities.Set<BDO>()
                        where x.SourceId.Equals(sourceId)
                        select x;
            return query;
        }

        /// <summary>
        /// Returns true if another BDO in the same source already has this name; id 0 means a new
        /// record, so no row is excluded, while a nonzero id leaves out the record itself.
        /// </summary>
        public bool GetBODbyName(int id, int sourceId, string name)
        {
            if (id == 0)
            {
                var query = from x in Entities.Set<BDO>()
                            where x.BDOName.Equals(name) && x.SourceId == sourceId
                            select x;
                return query.Any();
            }

            var query1 = from x in Entities.Set<BDO>()
                         where x.BDOName.Equals(name) && x.Id != id && x.SourceId == sourceId
                         select x;

            return query1.Any();
        }
    }
}
