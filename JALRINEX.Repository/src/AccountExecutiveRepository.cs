/*
 * Saves and queries account executives through a JALRINEX context that each instance creates and
 * hands to the base repository, so Create, Update and the queries here share that one context.
 * Save chooses insert or update by key. The list joins executives to users to get names, and
 * GetUserByID checks whether a user is already assigned to another executive.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository for account executives; each instance owns its own JALRINEX context and shares it
    /// with the base class through DbContext.
    /// </summary>
    public class AccountExecutiveRepository : EntityFrameworkRepository<AccountExecutive, int>, IAccountExecutiveRepository
    {
        public DbContext Entities { get; set; }

        public AccountExecutiveRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public void Save(AccountExecutive AccountExecutive)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // A positive Id marks a stored row, so it is updated; an Id of zero or less
                // creates a new row.
                if (AccountExecutive.Id > 0)
                {
                        this.Update(AccountExecutive, true);
                }
                else
                {
                    this.Create(AccountExecutive);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<AccountExecutiveModel> GetAccountExecutiveList()
        {
            return Entities.Set<AccountExecutive>().Join(Entities.Set<User>(),
                accountExecutive => accountExecutive.UserId, user => user.Id, (accountExecutive, user) =>
                new AccountExecutiveModel
                {
                    Id = accountExecutive.Id,
                    UserId = accountExecutive.UserId,
                    Name = user.Name
                });
        }
        public bool GetUserByID(int id,int userId)
        {
            // Id 0 means a new executive, so every row counts; otherwise the executive's own row
            // is skipped. For example, id 5 with userId 12 gives true only if a row other than 5
            // holds UserId 12.
            if (id == 0)
                return Entities.Set<AccountExecutive>().Any(x => x.UserId.Equals(userId));
            else
                return Entities.Set<AccountExecutive>().Where(x => x.Id != id).Any(x => x.UserId.Equals(userId));
        }
    }
}
