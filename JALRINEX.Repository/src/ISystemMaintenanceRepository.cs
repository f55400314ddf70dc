/*
 * Int-keyed SystemMaintenance repository that adds save, a list and fetch by id. It also looks up
 * the current record and the record for a given month and year.
 */
using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    public interface ISystemMaintenanceRepository : IRepository<SystemMaintenance, int>
    {
       int Save(SystemMaintenance systemMaintenance);
       IEnumerable<SystemMaintenance> GetSystemMaintenanceList();
       SystemMaintenance GetSystemMaintenanceById(int id);
       SystemMaintenance GetCurrentSystemMaintenance();
        SystemMaintenance GetSystemMaintenancebyMonthYear(int month, int year);
    }
}
