/*
 * Declares credit code maintenance: saving a model, listing all codes, and returning them as
 * BaseLookup entries.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICreditCode
    {
        ResponseModel Save(CreditCodeModel CreditCode);

        IEnumerable<CreditCodeModel> GetCreditCodeList();

        IEnumerable<BaseLookup> GetCreditCodeListForLookup();
    }
}
