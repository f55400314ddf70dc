/*
 * Saves a CustLineTypeHistory row and reports the outcome as an int instead of throwing: the saved
 * row's Id on success, and -1 for any exception raised during the save.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public class CustomerLineTypeHistoryRepository : EntityFrameworkRepository<CustLineTypeHistory, int>, ICustomerLineTypeHistoryRepository
    {
        public DbContext Entities { get; set; }

        public CustomerLineTypeHistoryRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public int Save(CustLineTypeHistory customerlinetypehistory, bool keepcontext)
        {
            int retVal = -1;
                        
            try
            {
                int customerlinetypehistoryId = customerlinetypehistory.Id;

                // Inserts when Id is zero or less and updates otherwise. After SaveChanges, the
                // entity's Id is read back as the return value, so callers detect failure only by
                // checking for -1.
                using (var unitOfWork = new UnitOfWork(Entities, keepcontext))
                {
                    if (customerlinetypehistory.Id > 0)
                        Update(customerlinetypehistory, true);
                    else
                        Create(customerlinetypehistory);
                    unitOfWork.SaveChanges();

                    retVal = customerlinetypehistory.Id;
                }
            }
            catch (Exception)
            {
                retVal = -1;
            }
            return retVal;
        }
    }
}
