/*
 * Saves and lists the dates of a sub loan setup, tying every saved date to the sub loan given by
 * the caller before inserting or updating it.
 */
#region

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

#endregion

namespace JALRINEX.Repository
{
    public class SubLoanSetupDateRepository : EntityFrameworkRepository<SubLoanSetupDate, int>, ISubLoanSetupDateRepository
    {
        public DbContext Entities { get; set; }

        public SubLoanSetupDateRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public void Save(IEnumerable<SubLoanSetupDate> subLoanSetupDate, int subLoanId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var item in subLoanSetupDate)
                {
                    // The caller's subLoanId overwrites whatever SubLoanSetupId the item carried,
                    // for new and existing dates alike.
                    item.SubLoanSetupId = subLoanId;
                    if (item.Id > 0)
                        Update(item, true);
                    else
                        Create(item);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<SubLoanSetupDate> GetSubLoanSetupDateBySubLoan(int subLoanSetupId)
        {
            // No active flag is checked, so every date of the setup is returned, as a deferred
            // query.
            return Entities.Set<SubLoanSetupDate>().Where(x => x.SubLoanSetupId == subLoanSetupId);
        }
    }
}
