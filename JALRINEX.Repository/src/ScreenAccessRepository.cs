/*
 * Reads and writes one user's screen access rows against the menu list. GetScreenAccessByUserId
 * and GetMenuList left-join every menu entry to that user's access rows and flag an entry when a
 * matching row exists. AddScreenAccessabilities builds new unsaved rows and
 * RemoveScreenAccessabilities loads existing ones. Both lists are then passed to
 * SetScreenAccessForUsers, which applies them in one save. The two stored-procedure calls return
 * the first row of their result.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using System.Linq;
using System.Data.SqlClient;
using JALRINEX.Common;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public class ScreenAccessRepository : EntityFrameworkRepository<ScreenAccessibility, int>, IScreenAccessRepository
    {
        public DbContext Entities { get; set; }

        /// <summary>
        /// One context is stored in Entities and also set as the base DbContext, so the queries
        /// here and the inherited Create, Update and Get share a change tracker.
        /// </summary>
        public ScreenAccessRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }

        public IEnumerable<ScreenAccessModel> GetScreenAccessByUserId(int userId)
        {
            // This is a left join, so a menu entry with no access row still appears once, with
            // IsChecked false. A null ParentId becomes 0. The cast to long? lets the int menu Id
            // match the nullable ScreenId.
            var models = (from screen in Entities.Set<MenuList>()
                          join screenAccess in Entities.Set<ScreenAccessibility>().Where(x => x.UserId.Equals(userId))
                          on (long?)screen.Id equals screenAccess.ScreenId into scrAccModel
                          from scrAcc in scrAccModel.DefaultIfEmpty()
                          select new ScreenAccessModel { Id = screen.Id, ScreenName = screen.ScreenName, ParentId = screen.ParentId.HasValue ? screen.ParentId : 0, IsChecked = scrAcc != null ? true : false }).ToList();
            return models;
        }

        /// <summary>
        /// The rows exist only in memory and are not attached to the context. For example, ids [3,
        /// 5] for user 7 give two rows, (3, 7) and (5, 7), which are saved only through
        /// SetScreenAccessForUsers.
        /// </summary>
        public List<ScreenAccessibility> AddScreenAccessabilities(List<long> idsTobeAdded, int userId)
        {
            List<ScreenAccessibility> screenAccessabilityList = new List<ScreenAccessibility>();
            idsTobeAdded.ForEach(x =>
            {
                ScreenAccessibility screenModel = new ScreenAccessibility();
                screenModel.ScreenId = x;
                screenModel.UserId = userId;
                screenAccessabilityList.Add(screenModel);
            });
            return screenAccessabilityList;
        }

        public List<ScreenAccessibility> RemoveScreenAccessabilities(List<long> idsTobeRemoved, int userId)
        {
            // ToList loads entities tracked by Entities, which RemoveRange in
            // SetScreenAccessForUsers needs in order to delete them on the same context.
            var removeList = Entities.Set<ScreenAccessibility>().Where(x => idsTobeRemoved.Contains(x.ScreenId.Value) && x.UserId == userId).ToList();
            return removeList;
        }

        public void SetScreenAccessForUsers(List<ScreenAccessibility> screenAccessToBeAdded, List<ScreenAccessibility> screenAccessToBeRemoved)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // Either list may be null to skip that side; additions and removals commit
                // together in the single SaveChanges.
                if (screenAccessToBeAdded != null)
                {
                    Entities.Set<ScreenAccessibility>().AddRange(screenAccessToBeAdded);
                }
                if (screenAccessToBeRemoved != null)
                {
                    Entities.Set<ScreenAccessibility>().RemoveRange(screenAccessToBeRemoved);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<TreeViewItemModel> GetMenuList(int userId)
        {
            // Unlike GetScreenAccessByUserId, parent keeps a null ParentId, and the query is
            // returned without ToList, so it runs against Entities only when enumerated.
            var models = (from item in Entities.Set<MenuList>()
                          join access in Entities.Set<ScreenAccessibility>().Where(x => x.UserId.Equals(userId))
                          on (long?)item.Id equals access.ScreenId into leftData
                          from userAccess in leftData.DefaultIfEmpty()
                          select new TreeViewItemModel
                          {
                              nodeId = item.Id,
                              displayText = item.ScreenName,
                              parent = item.ParentId,
                              defaultState = userAccess != null ? true : false
                          });
            return models;

        }

        public MenuAccessLiteModel GetScreenAccessbyUser(int userId)
        {
            SqlParameter paramUserId = new SqlParameter("UserId", userId);
            // FirstOrDefault gives null when the procedure returns no rows.
            var result = (this.ExecuteStoredProcedure<MenuAccessLiteModel>("EXEC JALRINEX_SP_GetMenuListwithAccessability @UserId", paramUserId)).FirstOrDefault();
            return result;
        }

        public string GetFirstAccessMenu(string headerName, int userId)
        {
            SqlParameter paramHeader = new SqlParameter("HeaderName", headerName);
            SqlParameter paramUserId = new SqlParameter("UserId", userId);
            // Null when the procedure returns no view name for this header and user.
            var viewName = (this.ExecuteStoredProcedure<string>("EXEC JALRINEX_SP_GetSelectedViewName @HeaderName, @UserId", paramHeader, paramUserId)).FirstOrDefault();
            return viewName;
        }

    }

}
