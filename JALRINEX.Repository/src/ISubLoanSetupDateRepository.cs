/*
 * Int-keyed SubLoanSetupDate repository that saves a set of dates under one sub-loan id and lists
 * the dates of a sub-loan setup.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ISubLoanSetupDateRepository : IRepository<SubLoanSetupDate, int>
    {
        void Save(IEnumerable<SubLoanSetupDate> subLoanSetupDate, int subLoanId);

        IEnumerable<SubLoanSetupDate> GetSubLoanSetupDateBySubLoan(int subLoanSetupId);
    }
}
