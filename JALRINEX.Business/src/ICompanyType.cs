/*
 * Declares company type maintenance: saving a model, listing all models and returning them as
 * BaseLookup entries.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICompanyType
    {
        ResponseModel Save(CompanyTypeModel Source);

        IEnumerable<CompanyTypeModel> GetCompanyTypeList();

        IEnumerable<BaseLookup> GetCompanyTypeListForLookup();
    }
}
