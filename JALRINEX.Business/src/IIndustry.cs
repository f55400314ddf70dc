/*
 * Declares industry maintenance: saving a model, listing all industries, and returning them as
 * BaseLookup entries.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IIndustry
    {
        ResponseModel Save(IndustryModel Industry);

        IEnumerable<IndustryModel> GetIndustryList();

        IEnumerable<BaseLookup> GetIndustryListForLookup();
    }
}
