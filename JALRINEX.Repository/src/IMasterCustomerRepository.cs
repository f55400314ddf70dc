/*
 * Loads the editable master customer model for one customer id.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerRepository
    {
        MasterCustomerEditModel GetMasterCustomerById(int CustomerId);
    }
}
