using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace JALRINEX.Repository
{
    public class ClientOnAccountCashRepository : EntityFrameworkRepository<ClientOnAccountCash, int>, IClientOnAccountCashRepository
    {
        public DbContext Entities { get; set; }
        public IClientCashRepository ClientCashRepository { get; set; }
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public ClientOnAccountCashRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = this.Entities;
        }
        /// <summary>
        /// Marks the selected on-account cash rows inactive, or reverses their application, then
        /// resets the linked parent cash flags. Nothing happens when no id matches.
        /// </summary>
        public void DeleteNonFactoredCash(ApprovalModel approvalModel)
        {
            var cashes = this.Entities.Set<ClientOnAccountCash>().Where(cash => approvalModel.Ids.Contains(cash.Id));
            // Captures each row's state before the loop edits it, so the parent checks below see
            // the values as they were before the change.
            var cashModels = cashes.Select(x => new ClientCashLiteModel()
            {
                Id = x.Id,
                IsOnAccountApplied = x.IsOnAccountApplied,
                UnAppliedCash = x.UnAppliedCash,
                ParentId = x.ParentId
            }).ToList();
            if (cashes.Count() > 0)
            {
                // Serializable scope: the row updates and the linked cash updates commit together
                // or not at all.
                using (IUnitOfWork scope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
                {
                    using (IUnitOfWork context = new UnitOfWork(this.Entities))
                    {
                        foreach (var cash in cashes)
                        {
                            // && binds tighter than ||, so a null UnAppliedCash always deactivates
                            // the row, whatever IsOnAccountApplied is.
                            if (!cash.IsOnAccountApplied && cash.UnAppliedCash > 0 || cash.UnAppliedCash == null)
                            {
                                cash.IsActive = false;
                            }
                            else
                            {
                                if (cash.IsOnAccountApplied)
                                {
                                    cash.IsOnAccountApplied = false;
                                    // Reversing an applied row moves the non-factored amount back
                                    // to unapplied. For example NonFactoredCash 500 becomes
                                    // UnAppliedCash 500 and NonFactoredCash 0.
                                    cash.UnAppliedCash = cash.NonFactoredCash;
                                    cash.NonFactoredCash = 0;
                                }
                            }
                            cash.CreatedBy = approvalModel.CreatedBy;
                            cash.CreatedOn = DateTimeOffset.Now;
                            this.Update(cash, true);
                        }
                        context.SaveChanges();
                        // Top-level rows (ParentId 0) point to ClientCash through CashId, so those
                        // cash records lose their on-account flag too. CashId must have a value,
                        // or Value throws.
                        if (cashModels.Any(x => x.ParentId == 0 && (x.UnAppliedCash > 0 || x.UnAppliedCash == null) && !x.IsOnAccountApplied))
                        {
                            var ClientCashRepository = (IClientCashRepository)this.ClientCashRepository;
                            ClientCashRepository.UpdateOnAccountCash(new ClientCashLiteModel()
                            {
                                Ids = cashes.Where(x => x.ParentId == 0).Select(x => x.CashId.Value).ToArray(),
                                IsOnAccountApplied = false,
                                CreatedBy = approvalModel.CreatedBy
                            });
                        }
                        // Child rows instead clear the flag on their parent on-account rows. The
                        // query reads the rows as saved, not the snapshot.
                        if (cashModels.Any(x => x.ParentId > 0 && (x.UnAppliedCash > 0 || x.UnAppliedCash == null) && !x.IsOnAccountApplied))
                        {
                            var ids = cashes.Where(x => x.ParentId != 0).Select(x => x.ParentId).ToArray();

                            var cashes2 = this.Entities.Set<ClientOnAccountCash>().Where(cash => ids.Contains(cash.Id));
                            foreach (var item in cashes2)
                            {
                                item.CreatedBy = approvalModel.CreatedBy;
                                item.CreatedOn = DateTimeOffset.Now;
                                item.IsOnAccountApplied = false;
                                this.Update(item, true);
                            }
                            context.SaveChanges();

                        }
                    }
                    // The commit happens only here. An exception before this point rolls back both
                    // saves.
                    scope.SaveChanges();
                }

            }
        }

        /// <summary>
        /// Applies the flag and date to the single Id when it is positive, and to every row in Ids
        /// when Ids is not empty. Both may run in one call.
        /// </summary>
        public void UpdateOnAccountCash(ClientCashLiteModel cashModel)
        {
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
            if (cashModel.Ids != null && cashModel.Ids.Count() > 0)
            {
                var cashes = this.Entities.Set<ClientOnAccountCash>().Where(cash => cashModel.Ids.Contains(cash.Id));
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    foreach (var cash in cashes)
                    {
                        cash.IsOnAccountApplied = cashModel.IsOnAccountApplied;
                        cash.OnAccountAppliedDate = cashModel.OnAccountAppliedDate;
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
