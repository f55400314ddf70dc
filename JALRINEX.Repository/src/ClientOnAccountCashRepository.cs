/*
 * Manages on-account cash rows: it reverts or deactivates selected rows, sets their applied flags,
 * approves non-factored amounts as collateral transactions and lists open unapplied cash. Deletion
 * and approval run inside a serializable transaction scope and save the cash rows before writing
 * related data, either through ClientCashRepository or through TransactionRepository. The list
 * methods share GetUnappliedCash and the account executive lookup. The constructor does not set
 * the three repository properties, so they must be assigned before the methods that use them are
 * called.
 */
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
        /// <summary>
        /// Used only by DeleteNonFactoredCash to clear the on-account flag on ClientCash receipts.
        /// </summary>
        public IClientCashRepository ClientCashRepository { get; set; }
        /// <summary>
        /// Saves the collateral transactions built by ApproveNonFactoredCash.
        /// </summary>
        public ITransactionReportRepository TransactionRepository { get; set; }
        /// <summary>
        /// Asked by ApproveNonFactoredCash to refresh estimated fees once its scope has ended.
        /// </summary>
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public ClientOnAccountCashRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = this.Entities;
        }
        /// <summary>
        /// Reverses or deactivates the selected on-account cash rows, then clears the on-account
        /// flag on the receipts or parent rows they link to.
        /// </summary>
        public void DeleteNonFactoredCash(ApprovalModel approvalModel)
        {
            var cashes = this.Entities.Set<ClientOnAccountCash>().Where(cash => approvalModel.Ids.Contains(cash.Id));
            // This snapshot is taken before the loop changes the rows. The two follow-up checks
            // below must test the flags and amounts as they were, not the updated entities.
            var cashModels = cashes.Select(x => new ClientCashLiteModel()
            {
                Id = x.Id,
                IsOnAccountApplied = x.IsOnAccountApplied,
                UnAppliedCash = x.UnAppliedCash,
                ParentId = x.ParentId
            }).ToList();
            // With no matching Ids, nothing is written and no transaction scope is opened.
            if (cashes.Count() > 0)
            {
                // The serializable scope wraps the row updates and both follow-up saves.
                // scope.SaveChanges is reached only when no step has thrown.
                using (IUnitOfWork scope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
                {
                    using (IUnitOfWork context = new UnitOfWork(this.Entities))
                    {
                        foreach (var cash in cashes)
                        {
                            // && binds tighter than ||, so the test reads (not applied and
                            // unapplied above 0) or unapplied is null, and such rows are
                            // deactivated. Otherwise an applied row is reverted: with
                            // UnAppliedCash 50 and NonFactoredCash 30, it becomes not applied with
                            // UnAppliedCash 30 and NonFactoredCash 0, and it stays active. A row
                            // that is not applied and has UnAppliedCash 0 only gets the user
                            // stamp.
                            if (!cash.IsOnAccountApplied && cash.UnAppliedCash > 0 || cash.UnAppliedCash == null)
                            {
                                cash.IsActive = false;
                            }
                            else
                            {
                                if (cash.IsOnAccountApplied)
                                {
                                    cash.IsOnAccountApplied = false;
                                    cash.UnAppliedCash = cash.NonFactoredCash;
                                    cash.NonFactoredCash = 0;
                                }
                            }
                            // Every selected row is stamped with the acting user and time,
                            // whichever branch it took.
                            cash.CreatedBy = approvalModel.CreatedBy;
                            cash.CreatedOn = DateTimeOffset.Now;
                            this.Update(cash, true);
                        }
                        context.SaveChanges();
                        // A row with ParentId 0 links to a ClientCash receipt through CashId. If
                        // any such row was open and unapplied before the loop, the receipts behind
                        // all selected ParentId 0 rows are marked not applied. Those receipts then
                        // appear in the unapplied lists again while their UnAppliedCash is above
                        // 0.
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
                        // Rows with a ParentId point to another on-account cash row. If any of
                        // them was open and unapplied before the loop, the parents of all selected
                        // child rows are marked not applied and stamped, then saved by a second
                        // SaveChanges inside the same scope.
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
                    scope.SaveChanges();
                }

            }
        }

        /// <summary>
        /// Performs the same flag update as ClientCashRepository.UpdateOnAccountCash on
        /// ClientOnAccountCash rows. The single Id and the Ids group are handled independently,
        /// each with its own SaveChanges.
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

        #region Approval, unapplied and non-factored cash lists
        /// <summary>
        /// Approves the selected non-factored on-account cash rows. The cash was posted as collected,
        /// and as a collateral reduction, when its receipt was applied as unapplied cash; non-factored
        /// cash reduces no collateral, so each amount is posted back to collateral as non-factored
        /// on-account cash on the maintenance's sub-loan. Estimated fees are refreshed afterwards.
        /// </summary>
        public ResponseModel ApproveNonFactoredCash(ApprovalModel approvalModel)
        {
            // Only active, not yet approved rows with a positive NonFactoredCash are taken, so a
            // repeated call does not post an approved amount again, and Ids that fail the filter
            // are dropped silently. The inner joins also drop rows with no maintenance or no
            // sub-loan setup. ToList runs the query once, before the loop changes the rows.
            var rows = (from cash in this.Entities.Set<ClientOnAccountCash>().Where(x => approvalModel.Ids.Contains(x.Id) && x.IsActive && !x.IsNonFactoredApproved && x.NonFactoredCash > 0)
                        join maintenance in this.Entities.Set<ClientMaintenance>() on cash.MaintenanceId equals (int?)maintenance.Id
                        join subLoan in this.Entities.Set<SubLoanSetup>() on maintenance.SubLoanSetupId equals subLoan.Id
                        select new { cash, maintenance.ClientId, maintenance.SubLoanSetupId, subLoan.SubLoanType }).ToList();
            // Filled during the loop and saved as one batch after the cash rows, one transaction
            // per approved row.
            var transactions = new System.Collections.Generic.List<JALRINEX.Models.Transaction>();
            using (IUnitOfWork scope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (IUnitOfWork context = new UnitOfWork(this.Entities, true))
                {
                    foreach (var row in rows)
                    {
                        row.cash.IsNonFactoredApproved = true;
                        row.cash.NonFactoredApprovedDate = DateTimeOffset.Now;
                        row.cash.CreatedBy = approvalModel.CreatedBy;
                        row.cash.CreatedOn = DateTimeOffset.Now;
                        this.Update(row.cash, true);
                        // CollateralAmount is the row's NonFactoredCash, TypeValue points back to
                        // the cash row Id, and the check number becomes the remittance advice.
                        transactions.Add(new JALRINEX.Models.Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.OnAccountCash,
                            TypeValue = row.cash.Id,
                            SubType = (int)GlobalEnums.TransactionSubType.Non_Factored,
                            ClientId = row.ClientId,
                            SubLoanTypeId = row.SubLoanType,
                            SubLoanSetupId = row.SubLoanSetupId,
                            CollateralAmount = row.cash.NonFactoredCash,
                            RemittanceAdvice = row.cash.CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = approvalModel.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });
                    }
                    // The approval flags are saved before the transactions. Both saves come before
                    // scope.SaveChanges, which is skipped if either throws.
                    context.SaveChanges();
                    this.TransactionRepository.Save(transactions);
                }
                scope.SaveChanges();
            }
            // Runs after the scope has closed, and also when no row was approved.
            this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();
            // Returns Id and Status 1 when at least one row was approved, and 0 otherwise. No
            // error is raised for skipped Ids.
            return rows.Count > 0 ? new ResponseModel() { Id = 1, Message = "Non Factored Cash Approved Successfully", Status = 1 }
                                  : new ResponseModel() { Id = 0, Message = "No Non Factored Cash to Approve", Status = 0 };
        }

        /// <summary>
        /// The open unapplied cash and the non-factored cash waiting for approval.
        /// </summary>
        public ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList()
        {
            // Looked up once and read in memory for each row; a client with no account executive
            // gets null.
            var executives = GetAccountExecutiveNames();
            // Inner joins drop rows that lack a maintenance, a client or a customer. After ToList
            // the projection runs in memory. Date falls back from the maintenance transaction date
            // to the row's creation time, then to now, and a null amount shows as 0.
            var nonFactored = (from cash in this.Entities.Set<ClientOnAccountCash>().Where(x => x.IsActive && !x.IsNonFactoredApproved && x.NonFactoredCash > 0)
                               join maintenance in this.Entities.Set<ClientMaintenance>() on cash.MaintenanceId equals (int?)maintenance.Id
                               join client in this.Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)client.Id
                               join customer in this.Entities.Set<CustomerDetail>() on cash.CustomerId equals (int?)customer.Id
                               orderby cash.Id
                               select new { cash.Id, MaintenanceId = maintenance.Id, ClientId = client.Id, client.CompanyName, customer.CustomerName, customer.CustomerNo, maintenance.TransactionDate, cash.CreatedOn, cash.NonFactoredCash, cash.InvoiceNo, cash.CheckNo }).ToList()
                               .Select(x => new NonFactoredCashApprovalModel()
                               {
                                   Id = x.Id,
                                   MaintenanceId = x.MaintenanceId,
                                   ClientName = x.CompanyName,
                                   CustomerName = x.CustomerName,
                                   CustomerNo = x.CustomerNo,
                                   Date = x.TransactionDate ?? x.CreatedOn ?? DateTimeOffset.Now,
                                   NonFactoredAmount = x.NonFactoredCash ?? 0,
                                   NonFactoredInvoice = x.InvoiceNo,
                                   AccountExecutive = executives.ContainsKey(x.ClientId) ? executives[x.ClientId] : null,
                                   CheckRemittance = x.CheckNo
                               }).ToList();
            // The unapplied part is always computed as of now.
            return new ClientOnAccountCashApproveLiteModel() { OnAccountCashApproval = GetUnappliedCash(DateTimeOffset.Now), GetNonFactorCashApproval = nonFactored };
        }

        /// <summary>
        /// Unapplied cash report: open unapplied cash as of the given date (today when empty), for
        /// one client and customer (0 = all).
        /// </summary>
        public System.Collections.Generic.IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash)
        {
            // The client and customer filters run in memory, after GetUnappliedCash has loaded
            // every open row up to the date.
            return GetUnappliedCash(unapplieCash.Date ?? DateTimeOffset.Now)
                .Where(x => (unapplieCash.ClientId == 0 || x.ClientId == unapplieCash.ClientId) && (unapplieCash.CustomerId == 0 || x.customerId == unapplieCash.CustomerId)).ToList();
        }

        /// <summary>
        /// Open unapplied cash as of the given date (today when unset) for one client (0 = all) and
        /// customer (empty = all).
        /// </summary>
        public System.Collections.Generic.IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model)
        {
            // CustomerId arrives as a string. An empty or non-numeric value fails TryParse and
            // leaves 0, which selects every customer. A Date left at its default value means now.
            int customerId;
            int.TryParse(model.CustomerId, out customerId);
            return GetUnappliedCash(model.Date == default(DateTimeOffset) ? DateTimeOffset.Now : model.Date)
                .Where(x => (model.ClientId == 0 || x.ClientId == model.ClientId) && (customerId == 0 || x.customerId == customerId)).ToList();
        }

        /// <summary>
        /// Unapplied cash not yet applied on account, received on or before asOf: receipts
        /// (ClientCash, Id 0 and CashId set) and on-account remainders (ClientOnAccountCash), with
        /// the days each has been on account at asOf.
        /// </summary>
        private System.Collections.Generic.List<OnAccountCashApprovalModel> GetUnappliedCash(DateTimeOffset asOf)
        {
            var executives = GetAccountExecutiveNames();
            // Both queries keep only active rows that are not applied on account and have a
            // positive UnAppliedCash. They project the same anonymous shape, with CashId 0 for a
            // remainder that has none, so Concat can merge them into one database query.
            var receipts = from cash in this.Entities.Set<ClientCash>().Where(x => x.IsActive && !x.IsOnAccountApplied && x.UnAppliedCash > 0)
                           join maintenance in this.Entities.Set<ClientMaintenance>() on cash.MaintenanceId equals (int?)maintenance.Id
                           select new { Id = 0, CashId = cash.Id, MaintenanceId = maintenance.Id, maintenance.MaintenanceTypeId, maintenance.ClientId, cash.CustomerId, maintenance.TransactionDate, cash.CreatedOn, cash.UnAppliedCash, cash.CheckNo };
            var remainders = from cash in this.Entities.Set<ClientOnAccountCash>().Where(x => x.IsActive && !x.IsOnAccountApplied && x.UnAppliedCash > 0)
                             join maintenance in this.Entities.Set<ClientMaintenance>() on cash.MaintenanceId equals (int?)maintenance.Id
                             select new { cash.Id, CashId = cash.CashId ?? 0, MaintenanceId = maintenance.Id, maintenance.MaintenanceTypeId, maintenance.ClientId, cash.CustomerId, maintenance.TransactionDate, cash.CreatedOn, cash.UnAppliedCash, cash.CheckNo };
            // Inner joins leave out cash without a matching client or customer. After ToList, the
            // date cutoff, ordering and projection run in memory. An undated row takes asOf as its
            // Date, so it always passes and shows 0 days. DaysOnAccount compares calendar dates
            // only: a row from two days before asOf, at a later hour than asOf, still counts 2.
            // Rows come oldest first.
            return (from cash in receipts.Concat(remainders)
                    join client in this.Entities.Set<ClientDetail>() on cash.ClientId equals (int?)client.Id
                    join customer in this.Entities.Set<CustomerDetail>() on cash.CustomerId equals (int?)customer.Id
                    select new { cash, client.CompanyName, customer.CustomerName, customer.CustomerNo }).ToList()
                    .Select(x => new { x, Date = x.cash.TransactionDate ?? x.cash.CreatedOn ?? asOf })
                    .Where(x => x.Date <= asOf)
                    .OrderBy(x => x.Date)
                    .Select(x => new OnAccountCashApprovalModel()
                    {
                        Id = x.x.cash.Id,
                        MaintenanceId = x.x.cash.MaintenanceId,
                        CashId = x.x.cash.CashId,
                        MaintenanceTypeId = x.x.cash.MaintenanceTypeId,
                        ClientId = x.x.cash.ClientId ?? 0,
                        ClientName = x.x.CompanyName,
                        customerId = x.x.cash.CustomerId ?? 0,
                        CustomerName = x.x.CustomerName,
                        CustomerNo = x.x.CustomerNo,
                        Date = x.Date,
                        OnAccountCash = x.x.cash.UnAppliedCash ?? 0,
                        DaysOnAccount = (asOf.Date - x.Date.Date).Days,
                        CheckRemittance = x.x.cash.CheckNo,
                        AccountExecutive = executives.ContainsKey(x.x.cash.ClientId ?? 0) ? executives[x.x.cash.ClientId ?? 0] : null,
                        CashType = GlobalEnums.CashType.Unapplied.ToString()
                    }).ToList();
        }

        /// <summary>
        /// Account executive name per client, from the master client setup.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, string> GetAccountExecutiveNames()
        {
            // Inner joins keep only setups whose account executive and user exist. When a client
            // has several setups, GroupBy keeps the first name returned, so each ClientId appears
            // once and ToDictionary never meets a duplicate key.
            return (from setup in this.Entities.Set<MasterClientSetup>()
                    join executive in this.Entities.Set<AccountExecutive>() on setup.AccExecutive equals (int?)executive.Id
                    join user in this.Entities.Set<User>() on executive.UserId equals user.Id
                    select new { setup.ClientId, user.Name }).ToList()
                    .GroupBy(x => x.ClientId).ToDictionary(g => g.Key, g => g.First().Name);
        }
        #endregion
    }
}
