/*
 * Stores participant maintenance types and lists only the types a user may reach. A type appears
 * in GetLookup when its ParticipantType text equals the ScreenName of a menu entry under parent 35
 * that the user has screen access to. Save updates for a positive Id and inserts otherwise,
 * without a transaction scope.
 */
#region Namespaces

using System.Data.Entity.SqlServer;
using JALRINEX.Models;
using System.Linq;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
#endregion

namespace JALRINEX.Repository
{
    public class ParticipantMaintenanceTypeRepository : EntityFrameworkRepository<ParticipantMaintenanceType, int>, IParticipantMaintenanceTypeRepository
    {

        #region Properties
        public System.Data.Entity.DbContext Entities { get; set; }

        #endregion Properties
        #region Constructors

        public ParticipantMaintenanceTypeRepository()
        {
            this.Entities = new JALRINEXEntities();
            base.DbContext = this.Entities;
        }

        #endregion Constructors
        #region Public Methods

        public void Save(JALRINEX.Models.ParticipantMaintenanceType model)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
            {


                if (model.Id > 0)
                {
                    base.Update(model);
                }
                else
                {
                    base.Create(model);
                }

                unitOfWork.SaveChanges();
            }
        }

        public System.Collections.Generic.IEnumerable<BaseLookup> GetLookup(int userId)
        {
            var menuList = this.Entities.Set<MenuList>();
            var screenList = this.Entities.Set<ScreenAccessibility>();


            var screenAccess = (from menu in menuList
                                join access in screenList
                                on menu.Id equals access.ScreenId
                                where access.UserId == userId && menu.ParentId == 35
                                select new { menu, access });
            // Copying the allowed screen names into an array lets the Contains below become an IN
            // list inside the type query.
            var menuAccess = screenAccess.Select(p => p.menu.ScreenName).ToArray();

            // Matching is by exact name text, and the Id is turned into a trimmed string in SQL
            // through StringConvert. The query is returned unexecuted, so it runs when the caller
            // enumerates it.
            return this.Entities.Set<ParticipantMaintenanceType>().Where(actionList => menuAccess.Contains(actionList.ParticipantType)).Select(actionList => new BaseLookup { text = actionList.ParticipantType, value = SqlFunctions.StringConvert((decimal?)actionList.Id).Trim() });

        }
        #endregion Public Methods

    }
}
