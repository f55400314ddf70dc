/*
 * Keeps a short password history per user and checks candidate passwords against it; each insert
 * prunes older rows so the user keeps at most three, including the new one.
 */
using JALRINEX.Models;
using System;
using System.Linq;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public class UserPasswordHistoryRepository : EntityFrameworkRepository<UserPasswordHistory, int>, IUserPasswordHistoryRepository
    {
        public DbContext Entities { get; set; }
        public UserPasswordHistoryRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Compares against the user's own stored history rows, and requires an exact match with
        /// the value passed in.
        /// </summary>
        public bool IsUsedPassword(int userId, string newPass)
        {
            return Entities.Set<UserPasswordHistory>().Any(x => x.UserId == userId && x.OldPassword.Equals(newPass));
        }

        /// <summary>
        /// Rows are ordered oldest first by Id, then CreatedOn, and all but the newest two are
        /// deleted before the new row is added. With five rows, the first three are deleted,
        /// leaving two plus the new one.
        /// </summary>
        public void InsertPasswordHistory(UserPasswordHistory history)
        {
            using (IUnitOfWork uow = new UnitOfWork(this.Entities))
            {
                var listPasswordHistory = Entities.Set<UserPasswordHistory>().Where(x => x.UserId == history.UserId).OrderBy(x => x.Id).ThenBy(x => x.CreatedOn).ToList();
                
                if (listPasswordHistory.Count > 2)
                {
                    var removeListPasswordHistory = listPasswordHistory.Take(listPasswordHistory.Count - 2).ToList();
                    foreach (var remove in removeListPasswordHistory)
                    {
                        this.Delete(remove);
                    }
                }
                // CreatedBy is always set to 1, overwriting any value on the incoming entity.
                history.CreatedBy = 1;
                history.CreatedOn = DateTimeOffset.Now;
                this.Create(history);
                uow.SaveChanges();
            }
        }
    }
}
