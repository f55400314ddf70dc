/*
 * Declares saving CustomerMaintenanceModel entries and a type lookup, with a settable merge
 * repository property for the implementation.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerMaintenanceRepository : IRepository<CustomerMaintenance, int>
    {
        ICustomerMergeRepository CustomerMergeRepository { get; set; }
        int Save(CustomerMaintenanceModel model);
        IEnumerable<BaseLookup> GetTypeLookup();
    }
}
