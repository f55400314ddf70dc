using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using JALRINEX.Models;
using System.Transactions;
using IsolationLevel = System.Transactions.IsolationLevel;
using System.Configuration;
using JALRINEX.Common;
namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository over ClientDetail that lists clients by approval phase and soft-deletes clients
    /// and their sub-loans; it uses its own context rather than a shared one.
    /// </summary>
    public class ApprovalRepository : EntityFrameworkRepository<ClientDetail, int>, IApprovalRepository
    {
        public DbContext Entities { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public ISubLoanSetupRepository SubLoanSetupRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ApprovalRepository" /> class.
        /// </summary>
        /// <param name="auditDetailRepository">The audit detail repository.</param>
        /// <param name="auditTrailRepository">The audit trail repository.</param>
        public ApprovalRepository(IAuditDetailRepository auditDetailRepository, IAuditTrailRepository auditTrailRepository)
        {
            this.Entities = new JALRINEXEntities();
            // The base repository's Update and Create work through DbContext, so it must be the
            // same context queried through Entities or changes made here would not be saved
            // together.
            this.DbContext = this.Entities;
            AuditTrailRepository = auditTrailRepository;
            AuditDetailRepository = auditDetailRepository;
        }

        /// <summary>
        /// Gets the phase i client list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ApprovalPhaseIModel> GetPhaseIClientList()
        {
            var clients = Entities.Set<ClientDetail>().Where(x => x.WorkFlowRuleId.Value.Equals(1)
                                                                    && x.IsActive.Equals(true) && x.IsArchive.Equals(false)).Select(clientDet => new ApprovalPhaseIModel()
                                                                    {
                                                                        Id = clientDet.Id,
                                                                        ClientName = clientDet.CompanyName,
                                                                        Email = clientDet.Email,
                                                                        PhoneNumber = clientDet.Phone,
                                                                        PhaseICompleted = clientDet.CreatedOn
                                                                    }).OrderByDescending(x => x.PhaseICompleted);
            // The query runs here, so callers get a materialized list rather than a deferred
            // query.
            return clients.ToList();
        }
        /// <summary>
        /// Gets the phase i i client list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ApprovalPhaseIIModel> GetPhaseIIClientList()
        {
            // Phase II means workflow rule 2 with no underwriter clearance yet; the inner joins
            // drop any client whose underwriter or underwriter's user row is missing.
            var clients = Entities.Set<ClientDetail>().Where(x => x.WorkFlowRuleId.Value.Equals(2) && !x.UnderwriterClearedOn.HasValue && x.IsActive.Equals(true) && x.IsArchive.Equals(false))
                                    .Join(Entities.Set<UnderWriter>(), clientDet => clientDet.UnderWriter, underWritter => underWritter.Id, (clientDet, underWritter) => new { clientDet, underWritter })
                                    .Join(Entities.Set<User>(), h => h.underWritter.UserId, user => user.Id, (h, user) => new ApprovalPhaseIIModel()
                                    {
                                        Id = h.clientDet.Id,
                                        ClientName = h.clientDet.CompanyName,
                                        Email = h.clientDet.Email,
                                        PhoneNumber = h.clientDet.Phone,
                                        Status = "",
                                        PhaseIICompleted = h.clientDet.ModifiedOn,
                                        Underwriter = user.Name
                                    }).OrderByDescending(x => x.PhaseIICompleted);

            // The query is returned unexecuted, so it runs against the context each time the
            // caller enumerates it.
            return clients;
        }
        /// <summary>
        /// Deletes the final approval.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// Delete client info
        /// </returns>
        public ResponseModel DeleteFinalApproval(ApprovalModel model) 
        {
            // The serializable scope wraps both the client updates and the sub-loan deletions, so
            // they commit together through the scope's SaveChanges.
            using (var transaction = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var unitOfWork = new UnitOfWork(Entities))
                {
                    // Ids must be non-null; with an empty array no client is touched, but
                    // SubLoanIds are still processed below.
                    if (model.Ids.Length > 0)
                    {
                        var clientDetails = Entities.Set<ClientDetail>().Where(clientDetail => model.Ids.Contains(clientDetail.Id));
                        foreach (var clientDetail in clientDetails)
                        {
                            clientDetail.IsActive = false;
                            // A soft delete overwrites CreatedBy and CreatedOn with the deleting
                            // user and time, so the original creation details are lost.
                            clientDetail.CreatedBy = model.CreatedBy;
                            clientDetail.CreatedOn = DateTimeOffset.Now;
                            base.Update(clientDetail, true);
                        }
                        // Sub-loans are removed by client inside the same unit of work as the
                        // client rows.
                        SubLoanSetupRepository.DeleteSubLoanbyClient(model);
                    }
                    unitOfWork.SaveChanges();
                }
                // SubLoanIds may be null or empty, and in either case no individual sub-loans are
                // deleted.
                if (model.SubLoanIds != null) {
                    if (model.SubLoanIds.Length > 0)
                    {
                        SubLoanSetupRepository.DeleteSubLoan(model);
                    }
                }
                    transaction.SaveChanges();
                    return new ResponseModel { Id = 0,Message = "Client/SubLoan Deleted Successfully" , Status = 1};
            }
            
        }


        /// <summary>
        /// Gets the final approval client list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FinalApprovalModel> GetFinalApprovalClientList() {
            // Rows are grouped by ClientType, and Id becomes the row's position within its group,
            // so Ids start at 0 in each group and repeat across client types.
            var result = Entities.Database
              .SqlQuery<FinalApprovalModel>(JALRINEXQueryConstants.GetFinalApprovalListQuery, ConfigurationManager.AppSettings["ConnectionString"]).ToList().GroupBy(item => item.ClientType).SelectMany(group => group.Select((item, index) => new FinalApprovalModel
              {
                  Id = (index),
                  ClientId = item.ClientId,
                  ClientSetupId = item.ClientSetupId,
                  SubLoanSetupId = item.SubLoanSetupId,
                  ClientName = item.ClientName ,
                  ClientType = item.ClientType,
                  LoanType = item.LoanType,
                  ApprovalType = item.ApprovalType,
                  Status = item.Status,
                  CreditLimit = item.CreditLimit,
                  AdvanceRate = item.AdvanceRate,
                  DateRequested = item.DateRequested,
                  AccountExecutive = item.AccountExecutive  
              })).ToList();
            return result;
        }
    }
}
