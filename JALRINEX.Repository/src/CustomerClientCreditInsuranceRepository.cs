/*
 * Saves CustomerClientCreditInsurance rows and changes chosen fields on the row tied to a given
 * client and customer pair. Save inserts or updates by Id. Update and CreditLineAllocation find
 * the row by joining CustomerClientId to CustomerClientRelationship.Id, set their own fields and
 * then save. Every method runs in a UnitOfWork over the one context the constructor creates, so
 * all of them track entities in that same context.
 */
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class CustomerClientCreditInsuranceRepository : EntityFrameworkRepository<CustomerClientCreditInsurance, int>, ICustomerClientCreditInsuranceRepository
    {
        public DbContext Entities { get; set; }

        public CustomerClientCreditInsuranceRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public void Save(CustomerClientCreditInsurance custClientCreditInsurance) 
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (custClientCreditInsurance.Id > 0)
                    Update(custClientCreditInsurance, true);
                else
                    Create(custClientCreditInsurance);
                unitOfWork.SaveChanges();
            }
        }

        public void Update(int clientId, int customerId, decimal approvedOrders, decimal remainingLimit)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                var customerIns = Entities.Set<CustomerClientCreditInsurance>();
                var custRel = Entities.Set<CustomerClientRelationship>();
                // The join matches insurance.CustomerClientId to relationship.Id and keeps rows
                // whose ClientId and CustomerId both match. With no ordering, FirstOrDefault takes
                // whichever match comes first if there are several. If nothing matches, the result
                // is null and the assignment on the next line throws NullReferenceException.
                var customerClientCreditInsurance = customerIns.Join(custRel, custIns => custIns.CustomerClientId, custClientRel => custClientRel.Id, (custIns, custClientRel) => new { custIns,custClientRel}).Where(h => h.custClientRel.ClientId == clientId && h.custClientRel.CustomerId == customerId).Select(h => h.custIns).FirstOrDefault();

                customerClientCreditInsurance.ApprovedOrders = approvedOrders;
                customerClientCreditInsurance.RemainingClientLimit = remainingLimit;

                Update(customerClientCreditInsurance, true);
                unitOfWork.SaveChanges();
            }
        }

        public void CreditLineAllocation(int clientId, int customerId, int? creditcodeId, decimal RefactorAmountClientLimit)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                var customerIns = Entities.Set<CustomerClientCreditInsurance>();
                var custRel = Entities.Set<CustomerClientRelationship>();
                var customerClientCreditInsurance = customerIns.Join(custRel, custIns => custIns.CustomerClientId, custClientRel => custClientRel.Id, (custIns, custClientRel) => new { custIns, custClientRel }).Where(h => h.custClientRel.ClientId == clientId && h.custClientRel.CustomerId == customerId).Select(h => h.custIns).FirstOrDefault();

                // Only RefactorClientLimit and CreditCodeId change here, and a null creditcodeId
                // sets CreditCodeId to null on the row.
                customerClientCreditInsurance.RefactorClientLimit = RefactorAmountClientLimit;
                customerClientCreditInsurance.CreditCodeId = creditcodeId;

                Update(customerClientCreditInsurance, true);
                unitOfWork.SaveChanges();
            }
        }        
    }
}
