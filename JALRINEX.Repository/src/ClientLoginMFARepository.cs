/*
 * Keeps each user's multi-factor record on the instance's JALRINEX context. One method creates the
 * record unvalidated and one looks it up. Of the two UpdateMFA overloads, one marks the record
 * validated and the other rebuilds its key and resets it to unvalidated.
 */
using JALRINEX.Models;
using System.Data.Entity;
using System.Linq;
using System.Configuration;

namespace JALRINEX.Repository
{
    public class ClientLoginMFARepository : EntityFrameworkRepository<UserMFADetail, int>, IClientLoginMFARepository
    {
        public DbContext Entities { get; set; }
        public ClientLoginMFARepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;

        }
        public void UpdateMFA(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // A record for userId must already exist, since FirstOrDefault returns null when
                // no record matches.
                var user = Entities.Set<UserMFADetail>().Where(o => o.UserId == userId).FirstOrDefault();
                user.IsValidated = true;
                this.Update(user, true);
                unitOfWork.SaveChanges();
            }
        }

        public UserMFADetail GetMFAList(int userId)
        {

            // Returns null when the user has no record.
            return Entities.Set<UserMFADetail>().Where(x => x.UserId == userId).FirstOrDefault();
        }

        public void UpdateMFA(User user)
        {

           // The UniqueId setting is placed between the login name and the password, so changing
           // the setting changes every key rebuilt afterwards.
           string uniqueId = ConfigurationManager.AppSettings["UniqueId"];
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var mfa = Entities.Set<UserMFADetail>().Where(o => o.UserId == user.Id).FirstOrDefault();
                mfa.UniqueId = user.LoginName + uniqueId + user.Password;
                // Rebuilding the key resets validation; only UpdateMFA(int) sets IsValidated back
                // to true.
                mfa.IsValidated = false;
                this.Update(mfa, true);
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Creates the client user's multi-factor record, unvalidated, with the key built as in
        /// UpdateMFA (login name, the UniqueId setting, password).
        /// </summary>
        public void insertMFADetails(User user)
        {
            string uniqueId = ConfigurationManager.AppSettings["UniqueId"];
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
            {
                // CreatedOn takes the server's current local time with its offset.
                this.Create(new UserMFADetail
                {
                    UserId = user.Id,
                    UniqueId = user.LoginName + uniqueId + user.Password,
                    IsValidated = false,
                    CreatedBy = user.CreatedBy,
                    CreatedOn = System.DateTimeOffset.Now
                });
                unitOfWork.SaveChanges();
            }
        }
    }
}
