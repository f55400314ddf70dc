/*
 * Reads and saves client maintenance types through a database context that each instance creates
 * for itself and shares with its base repository. Save picks update or create from the id and then
 * calls SaveChanges once on a unit of work. The lookup method runs two queries: it first collects
 * the screen names a user can reach, then returns the maintenance types whose names match them, as
 * text/value pairs.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class ClientMaintenanceTypeRepository : EntityFrameworkRepository<ClientMaintenanceType, int>, IClientMaintenanceTypeRepository
    {
        public DbContext Entities { get; set; }
        public ClientMaintenanceTypeRepository()
        {
            Entities = new JALRINEXEntities();
            // Hands the same context to the inherited DbContext property, so the base members and
            // the queries in this class share one instance.
            DbContext = Entities;
        }
        public void Save(ClientMaintenanceType model)
        {
            using (var uow = new UnitOfWork(Entities as JALRINEXEntities))
            {
                // A positive Id means an existing row; zero or a negative Id is created as a new
                // row.
                if (model.Id > 0)
                {
                    Update(model, true);
                }
                else
                {
                    Create(model);
                }
                uow.SaveChanges();
            }
        }
        public bool IsMaintenanceType(int maintenanceTypeId)
        {
            bool isMaintenanceType = false;
            // Ids of zero or less return false without running a query.
            if (maintenanceTypeId > 0)
            {
                isMaintenanceType = Entities.Set<ClientMaintenanceType>().Where(x => x.Id == maintenanceTypeId).Any();
            }
            return isMaintenanceType;
        }

        public IEnumerable<BaseLookup> GetClientMaintenanceLookupbyUser(int userId)
        {
            // The join casts menu.Id to long? because both sides of a LINQ join must have the same
            // key type. ToArray runs this query at once, so the second query gets a plain array
            // for its Contains call.
            var menuAccess = (from menu in Entities.Set<MenuList>()
                              join access in Entities.Set<ScreenAccessibility>() on (long?)menu.Id equals access.ScreenId
                              where access.UserId == userId && menu.ParentId == 34
                              select menu.ScreenName).ToArray();

            // The result is a deferred query, so it runs when it is enumerated, and it needs
            // Entities at that time.
            return (from actionList in Entities.Set<ClientMaintenanceType>()
                    where menuAccess.Contains(actionList.MaintenanceType)
                    select new BaseLookup
                    {
                        // StringConvert pads the number on the left, so Trim is needed; for
                        // example, Id 7 becomes "         7" and then "7".
                        text = actionList.MaintenanceType,
                        value = System.Data.Entity.SqlServer.SqlFunctions.StringConvert((decimal?)actionList.Id).Trim()
                    });
        }
    }
}
