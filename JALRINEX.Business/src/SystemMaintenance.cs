/*
 * Stores and reads the system maintenance record of prime and LIBOR rates with their months and
 * years, and supplies month and rate-type lookups built from enums. Save writes an audit trail
 * through the audit repositories around the repository save: before it for updates and after it
 * for inserts. Three read methods copy the same nine fields from entity to model, so a new field
 * must be added to each mapping. The lookup methods differ in where their labels come from: some
 * use enum names, others enum descriptions.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Linq;
using System;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class SystemMaintenanceBusiness : BaseBusiness, ISystemMaintenance
    {
        public ISystemMaintenanceRepository Repository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public SystemMaintenanceBusiness(ISystemMaintenanceRepository repository, IAuditTrailRepository audittrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            this.Repository = repository;
            this.AuditTrailRepository = audittrailRepository;
            this.AuditDetailRepository = auditDetailRepository;
        }

        /// <summary>
        /// There is no existence check before saving, and every path returns Status 1.
        /// </summary>
        public ResponseModel Save(SystemMaintenanceModel systemMaintenance)
        {
            var systemMaintenanceEntity = EntityMapper.Map(systemMaintenance);

            var getaudit = AuditDetailRepository.getAuditDetail(4); //4 for Audit Trail for System Maintenance
            // Holds the text of the first IP address resolved for the local machine, and it is
            // recorded with each audit entry.
            string HostName = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
            int flag = 0;
            // Old values are read before the save overwrites them, and this lookup is given the
            // entity rather than the Id.
            if (systemMaintenance.Id > 0)
            {
                var old_val = AuditTrailRepository.GetSystemMaintenanceValue(systemMaintenanceEntity);
                AuditTrailRepository.SaveAuditTrail(getaudit, old_val, systemMaintenanceEntity, HostName, systemMaintenance.Id, (int)GlobalEnums.AuditHeader.System_Maintenance);
            }
            else if (systemMaintenance.Id == 0) //for new insert case
            {
                // Only Id 0 counts as an insert. A negative Id gets no audit entry at all, yet it
                // is still saved and reported as Updated.
                flag = 1;
            }
            var Id = this.Repository.Save(systemMaintenanceEntity);

            // Inserts are audited after the save so that the trail carries the generated Id.
            if (flag == 1)
            {
                AuditTrailRepository.InsertAuditTrail(getaudit, systemMaintenanceEntity, HostName, Id, (int)GlobalEnums.AuditHeader.System_Maintenance);
            }
            // Unlike the audit paths, Id here is the value returned by the save.
            return new ResponseModel
            {
                Id = Id,
                Message = "System Maintenance " + (systemMaintenance.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public IEnumerable<SystemMaintenanceModel> GetSystemMaintenanceList()
        {
            // ToList copies the projection into a list, so enumerating the result again does not
            // rerun the mapping.
            return this.Repository.GetSystemMaintenanceList().Select(
                systemMaintenance => new SystemMaintenanceModel
                {
                    Id = systemMaintenance.Id,
                    PrimeRate = systemMaintenance.PrimeRate,
                    PrimeMonth = systemMaintenance.PrimeMonth,
                    PrimeYear = systemMaintenance.PrimeYear,
                    LiborRate = systemMaintenance.LiborRate,
                    LiborMonth = systemMaintenance.LiborMonth,
                    LiborYear = systemMaintenance.LiborYear,
                    CreatedBy = systemMaintenance.CreatedBy,
                    IsActive = systemMaintenance.IsActive
                }).ToList();
        }

        /// <summary>
        /// Returns null when the repository finds nothing.
        /// </summary>
        public SystemMaintenanceModel GetSystemMaintenanceById(int id)
        {
            Models.SystemMaintenance systemMaintenance = this.Repository.GetSystemMaintenanceById(id);

            if (systemMaintenance != null)
                return new SystemMaintenanceModel
                {
                    Id = systemMaintenance.Id,
                    PrimeRate = systemMaintenance.PrimeRate,
                    PrimeMonth = systemMaintenance.PrimeMonth,
                    PrimeYear = systemMaintenance.PrimeYear,
                    LiborRate = systemMaintenance.LiborRate,
                    LiborMonth = systemMaintenance.LiborMonth,
                    LiborYear = systemMaintenance.LiborYear,
                    CreatedBy = systemMaintenance.CreatedBy,
                    IsActive = systemMaintenance.IsActive
                };

            return null;
        }

        /// <summary>
        /// Labels are enum member names and values are the numbers.
        /// </summary>
        public IEnumerable<BaseLookup> GetMonthList()
        {
            var list = Enum.GetValues(typeof(GlobalEnums.Month)).Cast<GlobalEnums.Month>().Select(x => new BaseLookup
            {
                text = x.ToString(),
                value = Convert.ToInt32(x).ToString(),
            });

            return list;
        }

        /// <summary>
        /// Rate types are labelled by name here, not by description as in GetSystemMaintenance.
        /// </summary>
        public IEnumerable<BaseLookup> GetRateTypeList()
        {
            var list = Enum.GetValues(typeof(GlobalEnums.InterestRateType)).Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup
            {
                text = x.ToString(),
                value = Convert.ToInt32(x).ToString(),
            });

            return list;
        }

        /// <summary>
        /// Unlike GetSystemMaintenanceById, a missing record yields an empty model rather than
        /// null, so callers need no null check.
        /// </summary>
        public SystemMaintenanceModel GetCurrentSystemMaintenance()
        {
            Models.SystemMaintenance systemMaintenance = this.Repository.GetCurrentSystemMaintenance();
            if (systemMaintenance != null)
                return new SystemMaintenanceModel
                {
                    Id = systemMaintenance.Id,
                    PrimeRate = systemMaintenance.PrimeRate,
                    PrimeMonth = systemMaintenance.PrimeMonth,
                    PrimeYear = systemMaintenance.PrimeYear,
                    LiborRate = systemMaintenance.LiborRate,
                    LiborMonth = systemMaintenance.LiborMonth,
                    LiborYear = systemMaintenance.LiborYear,
                    CreatedBy = systemMaintenance.CreatedBy,
                    IsActive = systemMaintenance.IsActive
                };

            return new SystemMaintenanceModel();
        }

        public ResultModel GetSystemMaintenance()
        {
            // MonthList labels use enum names while RateTypeList labels use descriptions; in both,
            // values are the numeric enum values.
            return new ResultModel()
            {
                Data = GetCurrentSystemMaintenance(),
                Lookups =
                {
                    {"MonthList", Enum.GetValues(typeof(GlobalEnums.Month)).Cast<GlobalEnums.Month>().Select(x => new BaseLookup
                    {
                        text = x.ToString(),
                        value = Convert.ToInt32(x).ToString(),
                    })},
                    {"RateTypeList", Enum.GetValues(typeof(GlobalEnums.InterestRateType)).Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup
                    {
                        text = x.GetDescription(),
                        value = Convert.ToInt32(x).ToString(),
                    })}
                }

            };
        }

        public SystemMaintenanceLookupModel GetSystemMaintenanceLookupList()
        {
            // Both lists here take their text from descriptions, so month labels may differ from
            // those of GetMonthList and GetSystemMaintenance.
            SystemMaintenanceLookupModel systemMaintenanceLookup = new SystemMaintenanceLookupModel();
            systemMaintenanceLookup.MonthList = Enum.GetValues(typeof(GlobalEnums.Month)).Cast<GlobalEnums.Month>().Select(x => new BaseLookup
                    {
                        text = x.GetDescription(),
                        value = Convert.ToInt32(x).ToString(),
                    });
            systemMaintenanceLookup.RateTypeList = Enum.GetValues(typeof(GlobalEnums.InterestRateType)).Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString(),
                });
            return systemMaintenanceLookup;
        }
    }
}
