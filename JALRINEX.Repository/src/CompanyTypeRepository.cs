using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace JALRINEX.Repository
{
   public class CompanyTypeRepository:EntityFrameworkRepository<CompanyType,int>,ICompanyTypeRepository
    {
        public DbContext Entities { get; set; }

        public CompanyTypeRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }
          /// <summary>
        /// This method is used to save the Company type object
        /// </summary>
        /// <param name="compType"></param>
        public void Save(CompanyType compType)
        {
            // An Id above zero means an existing row to update; zero or less inserts a new one.
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (compType.Id > 0)
                    this.Update(compType);
                else
                    this.Create(compType);
                unitOfWork.SaveChanges();
            }
        }
           /// <summary>
        /// This method is used to return Company type list
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CompanyType> GetCompanyTypeList()
        {
            var result = Get();
            return result;
        }

    /// <summary>
        /// This method is used to check Source by Name.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sourceName"></param>
        /// <returns></returns>
        public bool GetSourceByName(int id, string sourceName)
        {
            // An id of 0 checks every source for the name. Any other id leaves that row out, so a
            // record being edited does not clash with its own name.
            if (id == 0)
                return Entities.Set<Source>().Any(x => x.SourceName.Equals(sourceName));
            else
                return Entities.Set<Source>().Where(x => x.Id != id).Any(x => x.SourceName.Equals(sourceName));
        }
        /// <summary>
        /// This method is used to check Company Type by Name.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool GetCompanyTypeByName(int id,string name)
        {
            // Id 0 checks all company types. Otherwise the record with this id is excluded so it
            // can keep its own name.
            if(id==0)
            return Entities.Set<CompanyType>().Any(x=>x.Name.Equals(name));
            else
                return Entities.Set<CompanyType>().Where(x => x.Id != id).Any(x => x.Name.Equals(name));
        }
    }
}
