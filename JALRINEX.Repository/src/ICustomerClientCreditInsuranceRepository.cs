/*
 * Declares saving of CustomerClientCreditInsurance records plus two amount updates keyed by client
 * and customer id; CreditLineAllocation's credit code id may be null.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerClientCreditInsuranceRepository : IRepository<CustomerClientCreditInsurance, int>
    {
        void Save(CustomerClientCreditInsurance custClientCreditInsurance);
        void Update(int clientId, int customerId, decimal approvedOrders, decimal remainingLimit);
        void CreditLineAllocation(int clientId, int customerId, int? creditcodeId, decimal RefactorAmountClientLimit);
    }
}
