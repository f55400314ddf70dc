/*
 * Reads and updates client approval workflow data through one Entity Framework context that the
 * constructor creates and that every query and update shares. The list methods project clients,
 * transfers and charge-backs waiting at a workflow stage into view models. The three approval
 * entry points go through MoveClients, which sets each selected client's workflow rule, stamps
 * dates, saves, and then records a workflow transaction inside one serializable scope. Deletion
 * deactivates clients and passes sub-loan work to the sub-loan repository. WorkFlowRepository and
 * SubLoanSetupRepository are not assigned by the constructor, so they must be set before the
 * approval or delete paths that call them.
 */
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
    /// Repository keyed by int over ClientDetail; the base Update is what marks each changed client
    /// before a unit of work saves it.
    /// </summary>
    public class ApprovalRepository : EntityFrameworkRepository<ClientDetail, int>, IApprovalRepository
    {
        /// <summary>
        /// Also assigned to the base DbContext, so the base Update and the queries here work on the
        /// same context instance and see the same tracked entities.
        /// </summary>
        public DbContext Entities { get; set; }
        /// <summary>
        /// Used on every MoveClients call; it is a plain settable property with no default.
        /// </summary>
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        /// <summary>
        /// Used by DeleteFinalApproval and ApproveFinal; like WorkFlowRepository it is left null
        /// unless set from outside.
        /// </summary>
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
            // The context is created here, not injected, so each repository instance owns its own
            // context.
            this.Entities = new JALRINEXEntities();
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
            // ToList runs the query now, unlike GetPhaseIIClientList, which hands back a query
            // that is not yet executed.
            return clients.ToList();
        }
        /// <summary>
        /// Gets the phase i i client list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ApprovalPhaseIIModel> GetPhaseIIClientList()
        {
            // Phase II means rule 2 with no underwriter clearance yet; the inner joins drop any
            // client without a matching underwriter or an underwriter without a matching user.
            // Status is always blank, and ModifiedOn (stamped by MoveClients) is shown as the
            // phase II time.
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

            // Not materialized: each enumeration runs the query against Entities, so the caller
            // must enumerate while this repository's context is still usable.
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
            // The serializable scope covers both the client deactivation and the sub-loan
            // deletions that follow.
            using (var transaction = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var unitOfWork = new UnitOfWork(Entities))
                {
                    // Ids has no null check, so callers must pass an array, even an empty one;
                    // SubLoanIds below does get a null check.
                    if (model.Ids.Length > 0)
                    {
                        // Enumerated directly in the foreach, so the rows are read from the
                        // database while they are being updated.
                        var clientDetails = Entities.Set<ClientDetail>().Where(clientDetail => model.Ids.Contains(clientDetail.Id));
                        foreach (var clientDetail in clientDetails)
                        {
                            // Soft delete: the row stays and only IsActive is cleared; the
                            // deleting user and time go into CreatedBy and CreatedOn.
                            clientDetail.IsActive = false;
                            clientDetail.CreatedBy = model.CreatedBy;
                            clientDetail.CreatedOn = DateTimeOffset.Now;
                            base.Update(clientDetail, true);
                        }
                        // Called once with the whole model after all clients are marked, not once
                        // per client.
                        SubLoanSetupRepository.DeleteSubLoanbyClient(model);
                    }
                    // Runs even when Ids is empty, in which case there is nothing pending from
                    // this block.
                    unitOfWork.SaveChanges();
                }
                if (model.SubLoanIds != null) {
                    if (model.SubLoanIds.Length > 0)
                    {
                        // Sub-loans listed explicitly are deleted after the client changes are
                        // saved, still inside the same scope.
                        SubLoanSetupRepository.DeleteSubLoan(model);
                    }
                }
                    // Reached only if both parts finished without an exception; an earlier throw
                    // skips it.
                    transaction.SaveChanges();
                    // The same success response is returned whatever the counts were, including
                    // when nothing matched.
                    return new ResponseModel { Id = 0,Message = "Client/SubLoan Deleted Successfully" , Status = 1};
            }
            
        }


        /// <summary>
        /// Gets the final approval client list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FinalApprovalModel> GetFinalApprovalClientList() {
            // The app setting value is passed as a positional parameter to SqlQuery. The rows are
            // then grouped by ClientType, and Id is replaced by the row's zero-based index within
            // its group. For example, rows of types A, A and B get Ids 0, 1 and 0, so Id is unique
            // only together with ClientType.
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

        #region Approval phases, transfers and charge-backs
        /// <summary>
        /// Phase I approval: moves the selected clients to phase II.
        /// </summary>
        public ResponseModel Save(ApprovalModel model)
        {
            // Moves the clients to Phase2; MoveClients stamps ModifiedOn, which the phase II list
            // then shows.
            return MoveClients(model, (int)GlobalEnums.WorkFlowRule.Phase2, "Client(s) Approved Successfully");
        }

        /// <summary>
        /// Phase II approval (underwriter clearance): moves the selected clients to phase III.
        /// </summary>
        public ResponseModel SaveApproveII(ApprovalModel model)
        {
            // Moving to Phase3 is also what sets UnderwriterClearedOn in MoveClients, and that
            // removes the client from GetPhaseIIClientList.
            return MoveClients(model, (int)GlobalEnums.WorkFlowRule.Phase3, "Client(s) Approved Successfully");
        }

        /// <summary>
        /// Final approval: approves the selected clients, then the selected sub-loans.
        /// </summary>
        public ResponseModel ApproveFinal(ApprovalModel model)
        {
            // Default result used when only sub-loans, or nothing at all, are given.
            var response = new ResponseModel { Id = 0, Message = "Client/SubLoan Approved Successfully", Status = 1 };
            if (model.Ids != null && model.Ids.Length > 0)
            {
                // MoveClients builds its response from the same message, so the text does not
                // change; only the object is replaced.
                response = MoveClients(model, (int)GlobalEnums.WorkFlowRule.ClientApproved, response.Message);
            }
            if (model.SubLoanIds != null && model.SubLoanIds.Length > 0)
            {
                // Called after MoveClients has returned, so it runs outside the client transaction
                // scope.
                SubLoanSetupRepository.ApproveSubLoan(model);
            }
            return response;
        }

        /// <summary>
        /// Sets the workflow rule of the clients in model.Ids and writes one workflow transaction
        /// per client, all in one serializable scope.
        /// </summary>
        private ResponseModel MoveClients(ApprovalModel model, int workFlowRuleId, string message)
        {
            // Client updates and the workflow transaction commit together or not at all.
            using (var transaction = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var unitOfWork = new UnitOfWork(Entities, true))
                {
                    // ToList loads all matching clients before any is modified. Ids that match no
                    // row are skipped here, but they are still passed to the workflow save below.
                    foreach (var clientDetail in Entities.Set<ClientDetail>().Where(clientDetail => model.Ids.Contains(clientDetail.Id)).ToList())
                    {
                        clientDetail.WorkFlowRuleId = workFlowRuleId;
                        // Only the phase III move stamps underwriter clearance, and only the final
                        // approval stamps ApprovedDate.
                        if (workFlowRuleId == (int)GlobalEnums.WorkFlowRule.Phase3)
                        {
                            clientDetail.UnderwriterClearedOn = DateTimeOffset.Now;
                        }
                        if (workFlowRuleId == (int)GlobalEnums.WorkFlowRule.ClientApproved)
                        {
                            clientDetail.ApprovedDate = DateTimeOffset.Now;
                        }
                        // The acting user comes from CreatedBy on the model and is stored as
                        // ModifiedBy.
                        clientDetail.ModifiedBy = model.CreatedBy;
                        clientDetail.ModifiedOn = DateTimeOffset.Now;
                        base.Update(clientDetail, true);
                    }
                    unitOfWork.SaveChanges();
                }
                // One transaction template is passed along with all of model.Ids; WorkFlowId is
                // always the client workflow.
                WorkFlowRepository.Save(new WorkFlowTransaction { WorkFlowRuleId = workFlowRuleId, WorkFlowId = (int)GlobalEnums.WorkFlow.Client, WorkFlowDate = DateTimeOffset.Now, CreatedBy = model.CreatedBy, CreatedOn = DateTimeOffset.Now }, model.Ids);
                // Commits only after both the client save and the workflow save have succeeded.
                transaction.SaveChanges();
            }
            return new ResponseModel { Id = 0, Message = message, Status = 1 };
        }

        /// <summary>
        /// Client-to-client transfers that are active and not yet approved.
        /// </summary>
        public IEnumerable<ClientTransferListModel> GetClientTransferList()
        {
            // Inner joins drop transfers whose maintenance row, either client, the sub-loan or the
            // loan type is missing. The user join is left outer, so User can be null when the
            // creator is not found. Newest maintenance transaction comes first.
            return (from transfer in Entities.Set<ClientTransfer>().Where(x => x.IsActive && !x.IsApproved)
                    join maintenance in Entities.Set<ClientMaintenance>() on transfer.ClientMaintenanceId equals maintenance.Id
                    join fromClient in Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)fromClient.Id
                    join toClient in Entities.Set<ClientDetail>() on transfer.ToClientId equals (int?)toClient.Id
                    join subLoan in Entities.Set<SubLoanSetup>() on maintenance.SubLoanSetupId equals subLoan.Id
                    join loanType in Entities.Set<LoanType>() on subLoan.SubLoanType equals loanType.Id
                    join user in Entities.Set<User>() on transfer.CreatedBy equals (int?)user.Id into users
                    from user in users.DefaultIfEmpty()
                    orderby maintenance.TransactionDate descending
                    select new ClientTransferListModel
                    {
                        // A null TransferAmount is reported as 0, and Notes is copied into both
                        // Notes and Notestring.
                        Id = transfer.Id,
                        FromClientId = maintenance.ClientId,
                        FromClientName = fromClient.CompanyName,
                        FromSubLoanSetupId = maintenance.SubLoanSetupId,
                        DateRequested = maintenance.TransactionDate,
                        TransferAmount = transfer.TransferAmount ?? 0,
                        ToClientId = transfer.ToClientId,
                        ToClientName = toClient.CompanyName,
                        ToSubLoanSetupId = transfer.ToSubLoanSetupId,
                        User = user.Name,
                        Notes = transfer.Notes,
                        Notestring = transfer.Notes,
                        SubLoanType = loanType.Type
                    }).ToList();
        }

        /// <summary>
        /// Participant transfers that are active and not yet approved.
        /// </summary>
        public IEnumerable<ParticipantApprovalModel> GetParticipantApprovalList()
        {
            // Same shape as the client transfer list plus a required participant join, so a
            // transfer whose participant is missing is left out.
            return (from transfer in Entities.Set<ParticipantTransfer>().Where(x => x.IsActive && !x.IsApproved)
                    join maintenance in Entities.Set<ParticipantMaintenance>() on transfer.ParticipantMaintenanceId equals maintenance.Id
                    join participant in Entities.Set<Participant>() on maintenance.ParticipantId equals (int?)participant.Id
                    join fromClient in Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)fromClient.Id
                    join toClient in Entities.Set<ClientDetail>() on transfer.ToClientId equals (int?)toClient.Id
                    join subLoan in Entities.Set<SubLoanSetup>() on maintenance.SubLoanSetupId equals (int?)subLoan.Id
                    join loanType in Entities.Set<LoanType>() on subLoan.SubLoanType equals loanType.Id
                    join user in Entities.Set<User>() on transfer.CreatedBy equals (int?)user.Id into users
                    from user in users.DefaultIfEmpty()
                    orderby maintenance.TransactionDate descending
                    select new ParticipantApprovalModel
                    {
                        // The participant's id and name come from the maintenance row, not the
                        // transfer.
                        Id = transfer.Id,
                        FromClientId = maintenance.ClientId,
                        FromClientName = fromClient.CompanyName,
                        FromSubLoanSetupId = maintenance.SubLoanSetupId,
                        participantId = participant.Id,
                        ParticipantName = participant.ParticipantName,
                        DateRequested = maintenance.TransactionDate,
                        TransferAmount = transfer.TransferAmount ?? 0,
                        ToClientId = transfer.ToClientId,
                        ToClientName = toClient.CompanyName,
                        ToSubLoanSetupId = transfer.ToSubLoanSetupId,
                        User = user.Name,
                        Notes = transfer.Notes,
                        Notestring = transfer.Notes,
                        SubLoanType = loanType.Type
                    }).ToList();
        }

        /// <summary>
        /// One row per charge-back invoice still waiting at the given workflow rule, optionally of
        /// one charge-back type.
        /// </summary>
        public IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType = null)
        {
            // A null chargeBackType means all types. The join produces one row per linked invoice,
            // and invoices flagged IsChargeBack are excluded, so a charge-back with three eligible
            // invoices yields three rows and one with none yields no row. The charge-back code is
            // an outer join and may be null. Rows are ordered by charge-back id and then invoice
            // id.
            return (from chargeBack in Entities.Set<ClientChargeBack>().Where(x => x.IsActive && x.WorkFlowRuleId == workFlowRuleId && (chargeBackType == null || x.ChargeBackTypeId == chargeBackType))
                    join invoice in Entities.Set<Invoice>().Where(x => x.IsActive && !x.IsChargeBack) on (int?)chargeBack.Id equals invoice.ChargeBackId
                    join maintenance in Entities.Set<ClientMaintenance>() on chargeBack.MaintenanceId equals (int?)maintenance.Id
                    join client in Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)client.Id
                    join customer in Entities.Set<CustomerDetail>() on chargeBack.CustomerId equals (int?)customer.Id
                    join code in Entities.Set<ChargeBackCodes>() on chargeBack.ChargeBackCodeId equals (int?)code.Id into codes
                    from code in codes.DefaultIfEmpty()
                    orderby chargeBack.Id, invoice.Id
                    select new ChargeBackApprovalListModel
                    {
                        // Any type id other than Dilutive, including a null one, is labelled
                        // "Non-Dilutive". DateRequested falls back to the charge-back's CreatedOn
                        // when the maintenance date is null.
                        Id = chargeBack.Id,
                        ChargeBackTypeId = chargeBack.ChargeBackTypeId ?? 0,
                        ChargeBackType = chargeBack.ChargeBackTypeId == (int)GlobalEnums.ChargeBackType.Dilutive ? "Dilutive" : "Non-Dilutive",
                        ChargeBackCodeId = chargeBack.ChargeBackCodeId ?? 0,
                        ChargeBackCode = code.ChargeBackCode,
                        ChargeBackNotes = chargeBack.Notes,
                        Notestring = chargeBack.Notes,
                        InvoiceId = invoice.Id,
                        InvoiceNo = invoice.InvoiceNo,
                        InvoiceDate = invoice.InvoiceDate,
                        InvoiceAmount = invoice.InvoiceAmount,
                        MaintenanceId = maintenance.Id,
                        WorkFlowRuleId = workFlowRuleId,
                        CustomerNo = customer.CustomerNo,
                        CustomerName = customer.CustomerName,
                        ClientId = client.Id,
                        ClientName = client.CompanyName,
                        DateRequested = maintenance.TransactionDate ?? chargeBack.CreatedOn.Value
                    }).ToList();
        }

        /// <summary>
        /// The sub-list summed per charge-back: one row per charge-back with its invoice total.
        /// </summary>
        public IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? ChargeBackType = null)
        {
            // Groups the invoice rows by charge-back id and treats a null invoice amount as 0:
            // amounts 100, null and 250 give a total of 350. The sub-list is ordered by invoice
            // id, so the First-based fields come from the lowest-numbered invoice, and InvoiceId
            // is that invoice.
            return GetChargeBackApprovalSubList(workFlowRuleId, ChargeBackType).GroupBy(x => x.Id).Select(group => new ChargeBackApprovalOverallListModel
            {
                Id = group.Key,
                MaintenanceId = group.First().MaintenanceId,
                WorkFlowRuleId = group.First().WorkFlowRuleId,
                InvoiceId = group.First().InvoiceId,
                ChargeBackType = group.First().ChargeBackType,
                ChargeBackTypeId = group.First().ChargeBackTypeId,
                ChargeBackCode = group.First().ChargeBackCode,
                ChargeBackNotes = group.First().ChargeBackNotes,
                Notestring = group.First().Notestring,
                DateRequested = group.First().DateRequested,
                InvoiceAmountTotal = group.Sum(x => x.InvoiceAmount ?? 0),
                CustomerNo = group.First().CustomerNo,
                CustomerName = group.First().CustomerName,
                ClientName = group.First().ClientName
            }).ToList();
        }
        #endregion
    }
}
