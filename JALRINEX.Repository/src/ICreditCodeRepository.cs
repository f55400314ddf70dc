/*
 * Declares saving and listing of CreditCode records, a bool name test taking an id, and an id
 * lookup from a name.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICreditCodeRepository : IRepository<CreditCode, int>
    {
        void Save(CreditCode creditcode);

        IEnumerable<CreditCode> GetCreditCodeList();

        bool GetCreditCodeByName(int id, string CreditCodeName);
        int GetCreditCodeId(string name);
    }    
}
