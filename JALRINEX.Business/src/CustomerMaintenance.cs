/*
 * Passes customer merge requests to the maintenance repository and turns its integer result into a
 * ResponseModel; type lookups pass through unchanged.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class CustomerMaintenanceBusiness: BaseBusiness, ICustomerMaintenance
    {
        public ICustomerMaintenanceRepository Repository { get; set; }
        public ICustomerMergeRepository CustomerMergeRepository { get; set; }
        public CustomerMaintenanceBusiness(ICustomerMaintenanceRepository repository, ICustomerMergeRepository mergeRepository)
        {
            Repository = repository;
            // The merge repository is not kept on this class but set onto the maintenance
            // repository, so it is in place before Save is called.
            Repository.CustomerMergeRepository = mergeRepository;
        }
        
        public ResponseModel Save(CustomerMaintenanceModel model)
        {
            var result = Repository.Save(model);
            // A result of 0 means failure; any other value is treated as success and becomes the
            // returned Id.
            return new ResponseModel { Id = result, Message = result == 0 ? "Error in customer Merge" : "Customers Merged Successfully", Status = result == 0 ? (int)ResponseStatus.Failure : (int)ResponseStatus.Success };
        }
        public IEnumerable<BaseLookup> GetTypeLookup()
        {
            return Repository.GetTypeLookup();
        }
    }
}
