using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public class SourceRepository : EntityFrameworkRepository<Source, int>, ISourceRepository
    {
        public DbContext Entities { get; set; }

        public SourceRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }
        /// <summary>
        /// This method is used to save the source object
        /// </summary>
        /// <param name="source"></param>
        public void Save(Source source)
        {

            // An Id above zero updates the existing source; otherwise a new one is inserted.
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (source.Id > 0)
                    this.Update(source);
                else
                    this.Create(source);
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// This method returns the Source List
        /// </summary>
        /// <returns>Entity type</returns>
        public IEnumerable<Source> GetSourceList()
        {
            // Sorted by name here, unlike the other lookup lists.
            return this.Get().OrderBy(x=>x.SourceName);
        }
        /// <summary>
        /// This method is used to check Source by Name.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sourceName"></param>
        /// <returns></returns>
        public bool GetSourceByName(int id, string sourceName)
        {
            // Id 0 checks all sources. Otherwise the record with this id is left out so it does
            // not match itself.
            if (id == 0)
                return Entities.Set<Source>().Any(x => x.SourceName.Equals(sourceName));
            else
                return Entities.Set<Source>().Where(x => x.Id != id).Any(x => x.SourceName.Equals(sourceName));
        }
    }
}
