using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Transactions;
using JALRINEX.Models;
using System.Data.Entity.SqlServer;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository for assignments and their approval workflow; every write runs inside a
    /// serializable transaction scope wrapping a unit of work on the same context.
    /// </summary>
    public class AssignmentRepository : EntityFrameworkRepository<Assignment, int>, IAssignmentRepository
    {
        public DbContext Entities { get; set; }
        public IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public IDocumentRepository DocumentRepository { get; set; }
        public INotesHistoryRepository NotesHistoryRepository { get; set; }
        /// <summary>
        /// Workflow id stamped on every workflow transaction written here, so the history rows can
        /// be told apart from other workflows.
        /// </summary>
        private int AssignmentWorkflowId = 5;

        public AssignmentRepository()
        {
            // Each repository owns its own context, and the base class must see the same instance
            // or its Create and Update calls would track a different context.
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup()
        {
            return Entities.Set<Assignment>().Where(x => x.IsArchive == true && x.IsActive == true).OrderBy(assgn => assgn.AssignmentNumber).Select(assgn => new BaseLookup { text = assgn.AssignmentNumber, value = assgn.AssignmentNumber }).OrderBy(x => x.text);
        }

        public IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup()
        {
            // An assignment with no workflow rule has never been submitted; the value is the id as
            // text, so callers get an id back, not the number.
            return Entities.Set<Assignment>().Where(x => x.WorkFlowRuleId == null && x.IsActive == true).OrderBy(assgn => assgn.AssignmentNumber).Select(assgn => new BaseLookup { text = assgn.AssignmentNumber, value = (assgn.Id).ToString().Trim() }).OrderBy(x => x.text);
        }

        public int Save(Assignment assginmententry)
        {
            try
            {
                // Captures the id before Create assigns one, so the check below can tell a fresh
                // insert from an update.
                int Id = assginmententry.Id;

                using (var txScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
                {
                    using (var txScope1 = new UnitOfWork(Entities, true))
                    {
                        if (assginmententry.Id > 0)
                        {
                            Update(assginmententry, true);
                        }
                        else
                        {
                            Create(assginmententry);
                        }

                        // Only a brand-new record that arrives with a rule gets its first workflow
                        // history row; updates never log one here.
                        if (assginmententry.Id != 0 && Id == 0)
                        {
                            if (assginmententry.WorkFlowRuleId != null && assginmententry.WorkFlowRuleId != 0)
                            {
                                // CreatedBy.Value throws if CreatedBy is null, and that exception
                                // falls into the catch and turns into -1.
                                this.WorkFlowTransactionRepository.Save(new WorkFlowTransaction() { WorkFlowRuleId = assginmententry.WorkFlowRuleId.GetValueOrDefault(), WorkFlowId = AssignmentWorkflowId, WorkFlowForId = assginmententry.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = assginmententry.CreatedBy.Value, CreatedOn = DateTime.Now });
                            }
                            
                        }

                        txScope1.SaveChanges();
                    }

                    txScope.SaveChanges();
                    return assginmententry.Id;
                }
            }

            catch (Exception)
            {
                // Any failure, including a rolled-back transaction, is reported as -1 rather than
                // thrown, so callers must check for a negative id.
                return -1;
            }
        }

        public int UpdateAssignmentStatus(AssignmentApproverActionModel approveraction)
        {
            int result = 0;
            using (var txScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var txScope1 = new UnitOfWork(Entities, true))
                {
                    // The inner join drops assignments whose client has no master sub-loan, so
                    // such an assignment is treated as not found and nothing is updated.
                    var query1 = (from assgn in Entities.Set<Assignment>().Where(x=>x.IsActive == true && x.Id == approveraction.AssignmentId)
                                  join subLoan in Entities.Set<SubLoanSetup>().Where(x => x.IsMasterLoan == true)
                                      on assgn.ClientId equals subLoan.ClientId
                                  select new { assignment = assgn, subLoanId = subLoan.Id }).FirstOrDefault();

                    if (query1 != null)
                    {
                        // Rule 16 is the approved state; only then is an approval date set.
                        if (approveraction.WorkflowruleId == 16) // approved
                        {
                            query1.assignment.ApprovedDate = DateTimeOffset.Now;
                        }
                        query1.assignment.WorkFlowRuleId = approveraction.WorkflowruleId;
                        query1.assignment.ModifiedBy = approveraction.ActionBy;
                        query1.assignment.ModifiedOn = DateTimeOffset.Now;
                        Update(query1.assignment, false);

                        // The status change is saved before the history row, so the history save
                        // runs against the already updated assignment.
                        txScope1.SaveChanges();
                        if (approveraction.AssignmentId != 0 && query1 != null)
                        {
                            this.WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                            {
                                WorkFlowRuleId = approveraction.WorkflowruleId,
                                WorkFlowId = AssignmentWorkflowId,
                                WorkFlowForId = approveraction.AssignmentId,
                                WorkFlowDate = DateTimeOffset.Now,
                                CreatedBy = approveraction.ActionBy,
                                CreatedOn = DateTimeOffset.Now
                            }); 
                            txScope1.SaveChanges();
                            result = approveraction.AssignmentId;

                        }
                        else
                        { result = 0; }

                        // The note is logged on every status change, not only approvals; TypeId 1
                        // ties the note to an assignment.
                        if (query1 != null && approveraction.AssignmentId != 0)
                        {
                            var notes = new NotesHistory();

                            notes.TypeValue = approveraction.AssignmentId;
                            notes.TypeId = 1;
                            notes.Notes = approveraction.Notes;
                            notes.CreatedBy = approveraction.ActionBy;
                            notes.CreatedOn = DateTimeOffset.Now;
                            this.NotesHistoryRepository.Save(notes);
                        }
                        int approvedruleid = 16;
                        // A collateral transaction is created only when both the flag text and
                        // rule 16 agree, so a rule-16 action with a different flag updates status
                        // without posting.
                        if (approveraction.Flag == "Approved" && approveraction.WorkflowruleId == approvedruleid && approveraction.AssignmentId != 0)
                        {
                                                        
                            if (query1 != null)
                            {
                                int transType = 1; // Transaciton Type Assignment
                                var Trans = new Transaction();
                                
                                Trans.TypeId = transType;
                                Trans.TypeValue = approveraction.AssignmentId;
                                Trans.SubLoanSetupId = query1.subLoanId;
                                Trans.SubLoanTypeId = 1; // SubLoanType Assingment
                                Trans.Notes = query1.assignment.Notes;
                                Trans.ClientId = query1.assignment.ClientId;
                                Trans.AssignmentNo = query1.assignment.AssignmentNumber;
                                Trans.CollateralAmount = query1.assignment.TotalAmount;
                                Trans.IsActive = true;
                                Trans.IsArchive = false;
                                Trans.CreatedBy = approveraction.ActionBy;
                                Trans.CreatedOn = DateTimeOffset.Now;
                                Trans.DateApproved = DateTimeOffset.Now;
                                // The new transaction id is written back to the assignment below,
                                // linking it to the posting against the master loan.
                                int transId = TransactionRepository.Save(Trans);

                                // Estimated fees are refreshed after the new collateral amount is
                                // saved, so the refresh can see it.
                                this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();

                                query1.assignment.TransactionId = transId;
                                // CreatedBy and CreatedOn are overwritten with the approver and
                                // approval time.
                                query1.assignment.CreatedBy = approveraction.ActionBy;
                                query1.assignment.CreatedOn = DateTimeOffset.Now;
                                Update(query1.assignment, true);
                                txScope1.SaveChanges();
                            }
                            else
                            { result = 0; }

                        }
                    }
                    else
                    { result = 0; }
                    txScope1.SaveChanges();
                }

                txScope.SaveChanges();
                return result;

            }
        }

        /// <summary>
        /// Archives rather than deletes; a missing id is silently ignored.
        /// </summary>
        public void DeleteAssignmentRecord(AssignmentApproverActionModel approveraction)
        {
            using (var txScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var txScope1 = new UnitOfWork(Entities, true))
                {
                    var lookup = Entities.Set<Assignment>().Where(o => o.Id == approveraction.AssignmentId).FirstOrDefault();
                    if (lookup != null)
                    {
                        lookup.IsArchive = true;
                        lookup.ModifiedBy = approveraction.ActionBy;
                        lookup.ModifiedOn = DateTimeOffset.Now;
                        Update(lookup, true);

                        txScope1.SaveChanges();
                    }
                }

                txScope.SaveChanges();
            }
        }

        public int getCurrentAssignmentStatus(int assignmentId)
        {
            // Returns 0 both for an unknown or inactive assignment and for one with no workflow
            // rule.
            return Entities.Set<Assignment>().Where(assgn => assgn.IsActive == true && assgn.Id == assignmentId).Select(assgn => assgn.WorkFlowRuleId).FirstOrDefault().GetValueOrDefault();
        }

        public bool IsAssignmentNumberPresent(int id, string number, int clientId)
        {
            // Id 0 means a new record, so every existing number for the client counts as a clash;
            // otherwise the record itself is excluded.
            if (id == 0)
            {
                return Entities.Set<Assignment>().Any(x => x.AssignmentNumber.Trim() == number.Trim() && x.ClientId == clientId);
            }
            else
            {
                return Entities.Set<Assignment>().Where(x => x.Id != id).Any(x => x.AssignmentNumber.Trim() == number.Trim() && x.ClientId == clientId);
            }
        }

    }
}
