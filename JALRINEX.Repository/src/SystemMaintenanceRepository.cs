using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
namespace JALRINEX.Repository
{
    public class SystemMaintenanceRepository : EntityFrameworkRepository<SystemMaintenance, int>, ISystemMaintenanceRepository
    {
        public DbContext Entities { get; set; }

        public SystemMaintenanceRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }
          /// <summary>
        /// This method is used to save the system maintenance object
        /// </summary>
        /// <param name="systemMaintenance"></param>
        public int Save(SystemMaintenance systemMaintenance)
        {
            // At most one row is kept per month and year: an existing row for that month is
            // overwritten instead of adding a second.
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                var existData = GetSystemMaintenancebyMonthYear(systemMaintenance.PrimeMonth, systemMaintenance.PrimeYear);
                if (existData != null)
                {
                    existData.PrimeRate = systemMaintenance.PrimeRate;
                    existData.LiborRate = systemMaintenance.LiborRate;
                    // On update the CreatedBy and CreatedOn fields are overwritten, so they record
                    // the last change, not the first.
                    existData.CreatedBy = systemMaintenance.CreatedBy;
                    existData.CreatedOn = System.DateTimeOffset.Now;
                    this.Update(existData);// if already data available update.
                }
                else
                    this.Create(systemMaintenance); // if not available create.
                unitOfWork.SaveChanges();
                // Returns the id of the month's row, updated or created.
                return existData != null ? existData.Id : systemMaintenance.Id;
            }
        }
        /// <summary>
        /// This method returns the system maintenance list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SystemMaintenance> GetSystemMaintenanceList()
        {
            return this.Get();
        }
        /// <summary>
        /// This method gets system maintenance value by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public SystemMaintenance GetSystemMaintenanceById(int id)
         {
            return this.GetById(id);
        }
        public SystemMaintenance GetCurrentSystemMaintenance()
        {
            // Uses the server's local current month and year; returns null when no rate has been
            // entered for this month.
            return Entities.Set<SystemMaintenance>().Where(x => x.PrimeMonth.Equals(System.DateTimeOffset.Now.Month) && x.PrimeYear.Equals(System.DateTimeOffset.Now.Year)).FirstOrDefault();
        }

        public SystemMaintenance GetSystemMaintenancebyMonthYear(int month, int year)
        {
            // Returns null when no row exists for that month and year.
            return Entities.Set<SystemMaintenance>().Where(x => x.PrimeMonth.Equals(month) && x.PrimeYear.Equals(year)).FirstOrDefault();
        }
    }
}
