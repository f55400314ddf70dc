/*
 * Declares saving and listing of LoanType records, a bool name test taking an id, and a sub-loan
 * type name by id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ILoanTypeRepository : IRepository<LoanType, int>
    {
        void Save(LoanType loanType);

        IEnumerable<LoanType> GetLoanTypeList();

        bool GetLoanTypeByName(int id, string type);

        string GetSubLoanTypeName(int typeId);
    }    
}
