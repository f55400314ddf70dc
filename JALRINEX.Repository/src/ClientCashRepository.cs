/*
 * Sets the on-account applied flag and date on ClientCash rows. It can update one row picked by
 * Id, a group picked by Ids, or both in one call, and it stamps each row with the acting user and
 * the current time.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class ClientCashRepository : EntityFrameworkRepository<ClientCash, int>, IClientCashRepository
    {
        public DbContext Entities { get; set; }

        public ClientCashRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = this.Entities;
        }

        public void UpdateOnAccountCash(ClientCashLiteModel cashModel)
        {
            // An Id of 0 or below skips the single-row update. The Ids branch below runs on its
            // own, so a model carrying both updates both, with two separate saves.
            if (cashModel.Id > 0)
            {
                var cash = GetById(cashModel.Id);
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    cash.IsOnAccountApplied = cashModel.IsOnAccountApplied;
                    cash.OnAccountAppliedDate = cashModel.OnAccountAppliedDate;
                    cash.CreatedBy = cashModel.CreatedBy;
                    cash.CreatedOn = DateTimeOffset.Now;
                    this.Update(cash, true);
                    context.SaveChanges();
                }
            }
            if (cashModel.Ids != null && cashModel.Ids.Count()>0)
            {
                // The query is deferred and runs when the loop enumerates it. Ids that match no
                // row are ignored, and all changes are written by the one SaveChanges after the
                // loop.
                var cashes = this.Entities.Set<ClientCash>().Where(cash => cashModel.Ids.Contains(cash.Id));
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    foreach (var cash in cashes)
                    {
                        cash.OnAccountAppliedDate = cashModel.OnAccountAppliedDate;
                        cash.IsOnAccountApplied = cashModel.IsOnAccountApplied;
                        cash.CreatedBy = cashModel.CreatedBy;
                        cash.CreatedOn = DateTimeOffset.Now;
                        this.Update(cash, true);
                    }
                    context.SaveChanges();
                }
            }
        }
    }
}
