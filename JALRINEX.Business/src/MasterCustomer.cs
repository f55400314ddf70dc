/*
 * Loads a master customer's edit model by id, passing the id straight to the injected repository
 * with no checks or changes.
 */
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class MasterCustomer : IMasterCustomer
    {
        private IMasterCustomerRepository Repository { get; set; }
        public MasterCustomer(IMasterCustomerRepository repo)
        {
            this.Repository = repo;
        }
        public MasterCustomerEditModel GetMasterCustomerById(int CustomerId)
        {
            return Repository.GetMasterCustomerById(CustomerId);
        }
      
    }
}
