/*
 * Builds a lookup of refactor maintenance types limited to those the given user may open. It first
 * reads the screen names of menu entries under parent id 36 that have an access row for the user,
 * then keeps only maintenance types whose name equals one of those screen names. Both queries use
 * the context created in the constructor.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of Refactor Maintenance Type repository
    /// </summary>
    public class RefactorMaintenanceTypeRepository : EntityFrameworkRepository<RefactorMaintenanceType, int>, IRefactorMaintenanceTypeRepository
    {

        #region Fields

        public System.Data.Entity.DbContext Entities { get; set; }

        #endregion Fields


        #region constructors

        public RefactorMaintenanceTypeRepository()
        {
            this.Entities = new JALRINEXEntities();

            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods


        public IEnumerable<BaseLookup> GetLookup(int userId)
        {
            // Menu Id is cast to long to match ScreenId in the join; ToArray runs this query at
            // once so its names can be used as a list in the next query.
            var menuAccess = this.Entities.Set<MenuList>()
                                .Join(this.Entities.Set<ScreenAccessibility>(), menu => (long)menu.Id, access => access.ScreenId, (menu, access) => new { menu, access })
                                .Where(x => x.access.UserId == userId && x.menu.ParentId == 36).Select(x => x.menu.ScreenName).ToArray();

            // Contains on the array becomes an IN list in SQL; a user with no matching access gets
            // an empty lookup. StringConvert pads the Id, hence Trim. No ordering is applied.
            return this.Entities.Set<RefactorMaintenanceType>().Where(actionList => menuAccess.Contains(actionList.MaintenanceType))
               .Select(leadsource => new BaseLookup()
               {
                   text = leadsource.MaintenanceType,
                   value = System.Data.Entity.SqlServer.SqlFunctions.StringConvert((double?)leadsource.Id).Trim()
               });
        }


        #endregion Methods
    }
}
