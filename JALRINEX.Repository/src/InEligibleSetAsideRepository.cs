/*
 * Manages a client's ineligible set-asides with an insert-or-update save, a list of active rows
 * per client, a lookup by id and a delete. The delete only clears IsActive, so deleted rows drop
 * out of the client list but stay in the table.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class InEligibleSetAsideRepository : EntityFrameworkRepository<InEligibleSetAside, int>, IInEligibleSetAsideRepository
    {
        public DbContext Entities { get; set; }
        public InEligibleSetAsideRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public int Save(InEligibleSetAside InEligibleSetAside)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (InEligibleSetAside.Id > 0)
                    Update(InEligibleSetAside);
                else
                    Create(InEligibleSetAside);
                unitOfWork.SaveChanges();
                return InEligibleSetAside.Id;
            }
        }
        /// <summary>
        /// Only active rows are returned, and the query is deferred until it is enumerated.
        /// </summary>
        public IEnumerable<InEligibleSetAside> GetInEligibleSetAsideList(int clientId)
        {
            return Entities.Set<InEligibleSetAside>().Where(x => x.ClientId == clientId && x.IsActive == true);
        }

        /// <summary>
        /// No IsActive filter is applied here, unlike the client list.
        /// </summary>
        public InEligibleSetAside GetInEligibleSetAsideById(int id)
        {
            return GetById(id);
        }

        /// <summary>
        /// Sets IsActive to false and saves. An id with no matching row leaves a null entity, and
        /// setting the flag then throws.
        /// </summary>
        public void Delete(int id)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                var inElgibleSetAside = Entities.Set<InEligibleSetAside>().Where(x => x.Id.Equals(id)).FirstOrDefault();
                inElgibleSetAside.IsActive = false;
                Update(inElgibleSetAside);
                unitOfWork.SaveChanges();
            }
        }
    }
}
