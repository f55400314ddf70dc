/*
 * Declares one read that returns the edit model for a customer id.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IMasterCustomer
    {
        MasterCustomerEditModel GetMasterCustomerById(int CustomerId);
    }
}
