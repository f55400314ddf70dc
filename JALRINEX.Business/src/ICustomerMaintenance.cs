/*
 * Declares saving a customer maintenance model and a type lookup list.
 */
using JALRINEX.Models;

using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICustomerMaintenance
    {
        ResponseModel Save(CustomerMaintenanceModel model);
        IEnumerable<BaseLookup> GetTypeLookup();
    }
}
