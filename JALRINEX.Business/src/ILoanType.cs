/*
 * Declares loan type maintenance: save, full list, and two lookups, one unfiltered and one taking
 * an integer id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ILoanType
    {
        ResponseModel Save(LoanTypeModel LoanType);

        IEnumerable<LoanTypeModel> GetLoanTypeList();

        IEnumerable<BaseLookup> GetLoanTypeListForLookupforAll();

        IEnumerable<BaseLookup> GetLoanTypeListForLookup(int id);
    }
}
