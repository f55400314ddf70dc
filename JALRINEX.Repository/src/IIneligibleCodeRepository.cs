/*
 * Declares saving, listing and lookup of IneligibleCode records, plus a bool name test that takes
 * an id alongside the name.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IIneligibleCodeRepository : IRepository<IneligibleCode, int>
    {
        void Save(IneligibleCode ineligibleCode);

        IEnumerable<IneligibleCode> GetIneligibleCodeList();

        bool GetIneligibleCodeByName(int id, string ineligibleCodeName);

        IEnumerable<BaseLookupInt> GetIneligibleCodeLookup();
    }    
}
