/*
 * Creates, reads and updates per-user MFA detail rows, with each write in its own UnitOfWork over
 * the instance's context. Creating or regenerating a record stores a new random key and clears
 * IsValidated, while updateMFA sets IsValidated to true.
 */
using JALRINEX.Models;
using System;
using System.Linq;
using System.Data.Entity;
using System.Security.Cryptography;

namespace JALRINEX.Repository
{
    public class UserMFARepository : EntityFrameworkRepository<UserMFADetail, int>, IUserMFARepository
    {
        public DbContext Entities { get; set; }
        public UserMFARepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Marks the user's first matching detail row as validated; a row must already exist for
        /// that user.
        /// </summary>
        public void updateMFA(int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork(this.Entities))
            {
                var Detail = Entities.Set<UserMFADetail>().Where(o => o.UserId == userId).FirstOrDefault();
                Detail.IsValidated = true;
                this.Update(Detail, true);
                uow.SaveChanges();
            }
        }
        public UserMFADetail getMFAList(int userId)
        {

            return Entities.Set<UserMFADetail>().Where(x => x.UserId == userId).FirstOrDefault();
        }

        
        public void insertMFADetails(User user)
        {
            using (IUnitOfWork uow = new UnitOfWork(this.Entities))
            {
                var details = new UserMFADetail();
                details.UserId = user.Id;
                details.UniqueId = GenerateMFAKey();
                details.IsValidated = false;
                details.CreatedBy = user.CreatedBy;
                details.CreatedOn = DateTimeOffset.Now;
                this.Create(details);
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Unlike updateMFA, this regenerates the key and resets IsValidated, returning the row to
        /// the unvalidated state with a new key.
        /// </summary>
        public void UpdateMFA(User user)
        {
            using (IUnitOfWork uow = new UnitOfWork(this.Entities))
            {
                var details = Entities.Set<UserMFADetail>().Where(o => o.UserId == user.Id).FirstOrDefault();
                details.UniqueId = GenerateMFAKey();
                details.IsValidated = false;
                this.Update(details, true);
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Fills 20 bytes from the cryptographic RNG, which BitConverter formats as
        /// hyphen-separated uppercase hex pairs. Removing the hyphens yields 40 characters; for
        /// example, bytes 0A FF give "0A-FF" and then "0AFF".
        /// </summary>
        private static string GenerateMFAKey()
        {
            var bytes = new byte[20];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
