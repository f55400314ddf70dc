/*
 * Reads and writes customer credit insurance rows through one JALRINEXEntities context that the
 * repository creates and also hands to the base repository, so its own queries and the inherited
 * Create and Update share the same tracked entities.
 */
#region

using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

#endregion

namespace JALRINEX.Repository
{
    public class CustomerCreditInsuranceRepository : EntityFrameworkRepository<CustomerCreditInsurance, int>, ICustomerCreditInsuranceRepository
    {
        public DbContext Entities { get; set; }

        public CustomerCreditInsuranceRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Save CreditInsurance to Database
        /// </summary>
        /// <param name="customerCreditInsurance">Customer Credit Insurance Object</param>        
        public void Save(CustomerCreditInsurance customerCreditInsurance)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // An Id above zero counts as an existing row and goes to Update; zero or negative
                // creates a new row.
                if (customerCreditInsurance.Id > 0)
                    Update(customerCreditInsurance, true);
                else
                    Create(customerCreditInsurance);
                unitOfWork.SaveChanges();
            }
        }
        public CustomerCreditInsurance GetByCustomerId(int customerId)
        {
            // Returns null when the customer has no row; with several, whichever comes first is
            // taken, as no order is set.
            return Entities.Set<CustomerCreditInsurance>().Where(x => x.CustomerId == customerId).FirstOrDefault();
        }
        public void CheckandUpdateCustomerRefactored(int customerId)
        {
            // First throws InvalidOperationException when the customer has no credit insurance
            // row.
            CustomerCreditInsurance customerCreditInsurance = Entities.Set<CustomerCreditInsurance>().Where(cust => cust.CustomerId == customerId).First();
            // Rows already refactored are left as they are, so repeated calls change nothing.
            if (!customerCreditInsurance.Refactored)
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    customerCreditInsurance.Refactored = true;
                    customerCreditInsurance.RefactorClientLimit = 0;
                    customerCreditInsurance.LineType = 83; // Code for NA lineType of Insurer
                    customerCreditInsurance.RefactoredCustomerNo = "9999999"; //Refactoed to 9999999 as it will be more easy to query.
                    // Marking the entry Modified puts every column of the row into the update that
                    // SaveChanges sends.
                    Entities.Entry(customerCreditInsurance).State = EntityState.Modified;
                    Entities.SaveChanges();
                }
        }
    }
}
