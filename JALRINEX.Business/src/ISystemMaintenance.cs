/*
 * Declares system maintenance settings: save, list and fetch by id, a read of the current settings
 * in both model and ResultModel form, and lookup lists for months, rate types and a combined set.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface ISystemMaintenance
    {
        ResponseModel Save(SystemMaintenanceModel SystemMaintenance);
        IEnumerable<SystemMaintenanceModel> GetSystemMaintenanceList();
        SystemMaintenanceModel GetSystemMaintenanceById(int Id);
        IEnumerable<BaseLookup> GetMonthList();
        SystemMaintenanceModel GetCurrentSystemMaintenance();
      ResultModel GetSystemMaintenance();
        IEnumerable<BaseLookup> GetRateTypeList();

        SystemMaintenanceLookupModel GetSystemMaintenanceLookupList();
    }
}
