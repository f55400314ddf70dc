/*
 * Declares saving of CustomerCreditInsurance and a per-customer check-and-update call returning
 * nothing.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerCreditInsuranceRepository
    {
        void Save(CustomerCreditInsurance creditInsurance);
        void CheckandUpdateCustomerRefactored(int customerId);
    }
}
