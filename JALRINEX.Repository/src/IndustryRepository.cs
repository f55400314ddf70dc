using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of industry repository
    /// </summary>
    public class IndustryRepository : EntityFrameworkRepository<Industry, int>, IIndustryRepository
    {
        #region Fields

        public DbContext Entities { get; set; }

        #endregion Fields

        #region constructors

        public IndustryRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        public void Save(Industry industry)
        {
            using (var unitOfWork = new UnitOfWork(this.Entities))
            {
                // A positive Id updates the existing industry; any other Id inserts a new one.
                if (industry.Id > 0)
                {
                    this.Update(industry);
                }
                else
                {
                    this.Create(industry);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<Industry> GetIndustryList()
        {
            return this.Get();
        }

        /// <summary>
        /// Returns true when another industry already has this name; a nonzero Id leaves that
        /// record out so it can be edited without clashing with itself.
        /// </summary>
        public bool GetIndustryByName(int id, string type)
        {
            var entity = this.Entities;
            if (id == 0)
                return entity.Set<Industry>().Any(x => x.IndustryType.Equals(type));
            else
                return entity.Set<Industry>().Where(x => x.Id != id).Any(x => x.IndustryType.Equals(type));
        }

        #endregion Methods
    }
}
