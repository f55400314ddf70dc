/*
 * Saves CustomerBillingInfo rows through the EntityFrameworkRepository base, using a
 * JALRINEXEntities context that each repository instance creates for itself.
 */
using System.Data.Entity;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class CustomerBillingInfoRepository : EntityFrameworkRepository<CustomerBillingInfo, int>, ICustomerBillingInfoRepository
    {
        public DbContext Entities { get; set; }

        public CustomerBillingInfoRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public void Save(CustomerBillingInfo custBillingInfo) 
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // An Id above zero means an existing row to update; zero or a negative Id means a
                // new row.
                if (custBillingInfo.Id > 0)
                    Update(custBillingInfo, true);
                else
                    Create(custBillingInfo);
                unitOfWork.SaveChanges();
            }
        }
    }
}
