/*
 * Declares ineligible code maintenance: save, full list, and a lookup built on BaseLookupInt
 * rather than BaseLookup.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IIneligibleCode
    {
        ResponseModel Save(IneligibleCodeModel IneligibleCode);

        IEnumerable<IneligibleCodeModel> GetIneligibleCodeList();

        IEnumerable<BaseLookupInt> GetIneligibleCodeLookup();
    }
}
