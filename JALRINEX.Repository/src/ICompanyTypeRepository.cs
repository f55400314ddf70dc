/*
 * Declares saving and listing of CompanyType records, plus a bool name test that also takes an id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICompanyTypeRepository : IRepository<CompanyType, int>
    {
        void Save(CompanyType compType);

        IEnumerable<CompanyType> GetCompanyTypeList();

        bool GetCompanyTypeByName(int id, string name);
    }    
}
