/*
 * Persists assignments and drives their approval workflow over one Entity Framework context that
 * each repository instance creates for itself. Save and UpdateAssignmentStatus run inside a
 * serializable transaction scope that wraps a unit of work on that context. Both record
 * WorkFlowTransaction rows under the workflow id held in AssignmentWorkflowId, and the two
 * approval checks at the end query those rows back. Approval also writes a note and a Transaction
 * tied to the client's master sub-loan, then refreshes estimated fees through the injected
 * repositories. The remaining members are read-only queries that shape assignments, invoices and
 * documents into lookup and screen models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Transactions;
using Transaction = JALRINEX.Models.Transaction;
using JALRINEX.Models;
using System.Data.Entity.SqlServer;

namespace JALRINEX.Repository
{
    public class AssignmentRepository : EntityFrameworkRepository<Assignment, int>, IAssignmentRepository
    {
        /// <summary>
        /// The context that every query and save in this class runs on; the constructor creates it,
        /// so each repository instance has its own.
        /// </summary>
        public DbContext Entities { get; set; }
        /// <summary>
        /// The collaborating repositories are public settable properties that this class never
        /// assigns. Save needs WorkFlowTransactionRepository, and UpdateAssignmentStatus needs the
        /// workflow, transaction, estimated-fee and notes repositories, all set before they are
        /// called.
        /// </summary>
        public IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public IDocumentRepository DocumentRepository { get; set; }
        public INotesHistoryRepository NotesHistoryRepository { get; set; }
        /// <summary>
        /// Workflow id stamped on every WorkFlowTransaction this class writes and used as the
        /// filter when counting approvals. Writes and checks stay consistent only while both read
        /// this one field.
        /// </summary>
        private int AssignmentWorkflowId = 5;

        public AssignmentRepository()
        {
            // The same new context goes into both Entities and the inherited DbContext property,
            // so the two names refer to one instance.
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup()
        {
            // Lists only rows flagged both archived and active, which is what
            // DeleteAssignmentRecord produces, since it sets IsArchive without clearing IsActive.
            // The value is the assignment number itself, not the Id. The query is deferred and
            // runs on enumeration, so the context must still be alive then.
            return Entities.Set<Assignment>().Where(x => x.IsArchive == true && x.IsActive == true).OrderBy(assgn => assgn.AssignmentNumber).Select(assgn => new BaseLookup { text = assgn.AssignmentNumber, value = assgn.AssignmentNumber }).OrderBy(x => x.text);
        }

        public IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup()
        {
            // Lists active assignments that have no workflow rule yet. Here the value is the Id as
            // a string, so callers get back a key rather than the number.
            return Entities.Set<Assignment>().Where(x => x.WorkFlowRuleId == null && x.IsActive == true).OrderBy(assgn => assgn.AssignmentNumber).Select(assgn => new BaseLookup { text = assgn.AssignmentNumber, value = (assgn.Id).ToString().Trim() }).OrderBy(x => x.text);
        }

        public int Save(Assignment assginmententry)
        {
            try
            {
                // Captures the incoming Id before Create runs, so the check below can tell a newly
                // inserted assignment from an update.
                int Id = assginmententry.Id;

                // The serializable scope wraps the unit of work on Entities. The inner unit is
                // saved first and the outer scope last, and an exception anywhere inside skips
                // both saves.
                using (var txScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
                {
                    using (var txScope1 = new UnitOfWork(Entities, true))
                    {
                        // An Id above zero means an existing row to update; zero or negative goes
                        // to Create.
                        if (assginmententry.Id > 0)
                        {
                            Update(assginmententry, true);
                        }
                        else
                        {
                            Create(assginmententry);
                        }

                        // True only when the entry came in with Id 0 and carries a non-zero Id
                        // afterwards, so a workflow row is written for new assignments only and
                        // never on update.
                        if (assginmententry.Id != 0 && Id == 0)
                        {
                            // A null or zero rule leaves the new assignment without a workflow
                            // row. CreatedBy.Value throws when CreatedBy is null, and the catch
                            // turns that into -1.
                            if (assginmententry.WorkFlowRuleId != null && assginmententry.WorkFlowRuleId != 0)
                            {
                                this.WorkFlowTransactionRepository.Save(new WorkFlowTransaction() { WorkFlowRuleId = assginmententry.WorkFlowRuleId.GetValueOrDefault(), WorkFlowId = AssignmentWorkflowId, WorkFlowForId = assginmententry.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = assginmententry.CreatedBy.Value, CreatedOn = DateTime.Now });
                            }
                            
                        }

                        txScope1.SaveChanges();
                    }

                    txScope.SaveChanges();
                    // Returns the stored Id, e.g. an entry that comes in with Id 0 and is given 57
                    // by Create returns 57.
                    return assginmententry.Id;
                }
            }

            catch (Exception)
            {
                // Any exception from the saves or the workflow write is reported only as -1, so
                // callers must test the result rather than catch.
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
                    // Inner join against the client's master sub-loan. An assignment whose client
                    // has no SubLoanSetup with IsMasterLoan set yields null, and then nothing is
                    // updated. When there are several master sub-loans, FirstOrDefault takes one
                    // of them.
                    var query1 = (from assgn in Entities.Set<Assignment>().Where(x=>x.IsActive == true && x.Id == approveraction.AssignmentId)
                                  join subLoan in Entities.Set<SubLoanSetup>().Where(x => x.IsMasterLoan == true)
                                      on assgn.ClientId equals subLoan.ClientId
                                  select new { assignment = assgn, subLoanId = subLoan.Id }).FirstOrDefault();

                    if (query1 != null)
                    {
                        // ApprovedDate is stamped for rule 16 whatever the Flag is; the
                        // Transaction further down also needs Flag equal to "Approved".
                        if (approveraction.WorkflowruleId == 16) // approved
                        {
                            query1.assignment.ApprovedDate = DateTimeOffset.Now;
                        }
                        query1.assignment.WorkFlowRuleId = approveraction.WorkflowruleId;
                        query1.assignment.ModifiedBy = approveraction.ActionBy;
                        query1.assignment.ModifiedOn = DateTimeOffset.Now;
                        Update(query1.assignment, false);

                        // Assignment changes are flushed before the workflow row is written.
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
                            // The assignment Id is the success result; every path that finds no
                            // matching row leaves 0.
                            result = approveraction.AssignmentId;

                        }
                        else
                        { result = 0; }

                        if (query1 != null && approveraction.AssignmentId != 0)
                        {
                            // Each status change adds a note keyed by the assignment Id with
                            // TypeId 1, carrying the approver's notes text.
                            var notes = new NotesHistory();

                            notes.TypeValue = approveraction.AssignmentId;
                            notes.TypeId = 1;
                            notes.Notes = approveraction.Notes;
                            notes.CreatedBy = approveraction.ActionBy;
                            notes.CreatedOn = DateTimeOffset.Now;
                            this.NotesHistoryRepository.Save(notes);
                        }
                        int approvedruleid = 16;
                        // Both the Flag string and rule 16 must match. For example, {AssignmentId
                        // 42, WorkflowruleId 16, Flag "Approved"} returns 42 after writing the
                        // workflow row, the note and a Transaction. The same call with any other
                        // Flag sets ApprovedDate but creates no Transaction.
                        if (approveraction.Flag == "Approved" && approveraction.WorkflowruleId == approvedruleid && approveraction.AssignmentId != 0)
                        {
                                                        
                            if (query1 != null)
                            {
                                int transType = 1; // Transaciton Type Assignment
                                var Trans = new Transaction();
                                
                                Trans.TypeId = transType;
                                Trans.TypeValue = approveraction.AssignmentId;
                                // The Transaction is attached to the master sub-loan found by the
                                // join, and its collateral amount is the assignment's TotalAmount.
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
                                // The Id returned here is written back into the assignment below,
                                // linking the approved assignment to its Transaction.
                                int transId = TransactionRepository.Save(Trans);

                                // Estimated fees are recalculated after the Transaction exists and
                                // before the assignment is updated with its Id.
                                this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();

                                query1.assignment.TransactionId = transId;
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
                    // Runs on every path, including when no assignment matched, before the outer
                    // scope is saved.
                    txScope1.SaveChanges();
                }

                txScope.SaveChanges();
                return result;

            }
        }

        public void DeleteAssignmentRecord(AssignmentApproverActionModel approveraction)
        {
            using (var txScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var txScope1 = new UnitOfWork(Entities, true))
                {
                    // No IsActive filter here, so inactive assignments can be archived too; an
                    // unknown Id leaves the method doing nothing.
                    var lookup = Entities.Set<Assignment>().Where(o => o.Id == approveraction.AssignmentId).FirstOrDefault();
                    if (lookup != null)
                    {
                        // A soft delete: the row stays, and only IsArchive and the modified fields
                        // change.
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
            // Returns 0 when the assignment is missing, inactive or has no workflow rule yet, so 0
            // covers all three cases.
            return Entities.Set<Assignment>().Where(assgn => assgn.IsActive == true && assgn.Id == assignmentId).Select(assgn => assgn.WorkFlowRuleId).FirstOrDefault().GetValueOrDefault();
        }

        public bool IsAssignmentNumberPresent(int id, string number, int clientId)
        {
            // Id 0 means a new assignment, so every row counts; otherwise the assignment's own row
            // is excluded so it can keep its number. Numbers are compared trimmed within one
            // client, across active, inactive and archived rows. For example, " A-1" and "A-1"
            // clash for the same client but not for different clients.
            if (id == 0)
            {
                return Entities.Set<Assignment>().Any(x => x.AssignmentNumber.Trim() == number.Trim() && x.ClientId == clientId);
            }
            else
            {
                return Entities.Set<Assignment>().Where(x => x.Id != id).Any(x => x.AssignmentNumber.Trim() == number.Trim() && x.ClientId == clientId);
            }
        }

        #region Assignment approval queries
        /// <summary>
        /// The assignment with its invoices and documents, for the entry screen.
        /// </summary>
        public AssignmentModel GetAssignmentById(int AssignmentId, string screenAccessbility)
        {
            // A missing Id gives an empty model, yet SearchAssignmentId, access, invoices and
            // documents are still filled in below.
            var model = Entities.Set<Assignment>().Where(x => x.Id == AssignmentId).Select(x => new AssignmentModel
            {
                Id = x.Id,
                WorkflowRuleId = x.WorkFlowRuleId,
                ClientId = x.ClientId,
                AssignmentNumber = x.AssignmentNumber,
                AssignmentDate = x.AssignmentDate,
                Notes = x.Notes,
                IsActive = x.IsActive,
                IsArchive = x.IsArchive,
                CreatedBy = x.CreatedBy,
                CreatedOn = x.CreatedOn
            }).FirstOrDefault() ?? new AssignmentModel();
            model.SearchAssignmentId = AssignmentId;
            model.ScreenAccessbility = screenAccessbility;
            model.InvoiceList = GetInvoicesForAssignment(AssignmentId);
            int documentType = (int)GlobalEnums.DocumentType.AssignmentDocument;
            // Loads only active documents of the assignment-document type whose DocumentTypeValue
            // is this assignment. The file bytes are first pulled into an anonymous type and
            // materialized. Base64 encoding then runs in memory, because LINQ to Entities cannot
            // translate Convert.ToBase64String. A null DocumentTypeId becomes 0.
            model.AssignmentDocumentList = Entities.Set<Document>().Where(x => x.IsActive && x.DocumentTypeId == documentType && x.DocumentTypeValue == AssignmentId)
                .Select(x => new { x.Id, x.DocumentTypeId, x.FileName, x.FileData, x.CreatedOn, x.Description }).ToList()
                .Select(x => new DocumentGridModel { Id = x.Id, DocumentTypeId = x.DocumentTypeId ?? 0, FileName = x.FileName, FileData = x.FileData == null ? null : Convert.ToBase64String(x.FileData), DocumentDate = x.CreatedOn, Description = x.Description }).ToList();
            return model;
        }

        /// <summary>
        /// Active assignments that are submitted but not yet approved, newest first.
        /// </summary>
        public IEnumerable<AssignmentApprovalModel> GetAssignmentApprovalList()
        {
            // Excludes never-submitted (null rule) and already-approved assignments, along with
            // inactive and archived ones.
            int approved = (int)GlobalEnums.WorkFlowRule.AssignmentApproved;
            // Client is an inner join, so assignments without a ClientDetail row are dropped.
            // Setup, account executive and user are left joins, so AccountExecutive is null when
            // any link is missing. Each matching setup row of a client yields its own row.
            var rows = (from assgn in Entities.Set<Assignment>().Where(x => x.IsActive && !x.IsArchive && x.WorkFlowRuleId != null && x.WorkFlowRuleId != approved)
                        join client in Entities.Set<ClientDetail>() on assgn.ClientId equals client.Id
                        join setup in Entities.Set<MasterClientSetup>() on assgn.ClientId equals setup.ClientId into setups
                        from setup in setups.DefaultIfEmpty()
                        join executive in Entities.Set<AccountExecutive>() on setup.AccExecutive equals (int?)executive.Id into executives
                        from executive in executives.DefaultIfEmpty()
                        join user in Entities.Set<User>() on executive.UserId equals user.Id into users
                        from user in users.DefaultIfEmpty()
                        orderby assgn.AssignmentDate descending
                        select new AssignmentApprovalModel
                        {
                            AssignmentId = assgn.Id,
                            ClientName = client.CompanyName,
                            AssignmentNumber = assgn.AssignmentNumber,
                            AssignmentDate = assgn.AssignmentDate,
                            TotalAmount = assgn.TotalAmount,
                            StatusId = assgn.WorkFlowRuleId ?? 0,
                            AccountExecutive = user.Name
                        }).ToList();
            // Status names are set after ToList, because the enum cast and ToString cannot run in
            // SQL. A StatusId with no matching enum member shows as its number.
            rows.ForEach(x => x.StatusName = ((GlobalEnums.WorkFlowRule)x.StatusId).ToString());
            return rows;
        }

        /// <summary>
        /// The active invoices and credit memos of an assignment.
        /// </summary>
        public IEnumerable<InvoiceModel> GetInvoicesForAssignment(int AssignmentId)
        {
            // Document types equal to this enum value are labelled Credit Memo; every other type
            // is labelled Invoice.
            int creditMemo = (int)GlobalEnums.AssignmentDocType.C;
            // Assignment and customer are inner joins, so an invoice whose customer row is missing
            // is left out. Terms and ineligibility codes are left joins, so their names come back
            // null when the invoice has none. Results are in invoice Id order.
            return (from invoice in Entities.Set<Invoice>().Where(x => x.IsActive && x.AssignmentId == AssignmentId)
                    join assgn in Entities.Set<Assignment>() on invoice.AssignmentId equals (int?)assgn.Id
                    join customer in Entities.Set<CustomerDetail>() on invoice.CustomerId equals customer.Id
                    join term in Entities.Set<Terms>() on invoice.TermsId equals (int?)term.Id into terms
                    from term in terms.DefaultIfEmpty()
                    join code in Entities.Set<IneligibleCode>() on invoice.InEligibleId equals (int?)code.Id into codes
                    from code in codes.DefaultIfEmpty()
                    orderby invoice.Id
                    select new InvoiceModel
                    {
                        Id = invoice.Id,
                        ClientId = assgn.ClientId,
                        AssignmentId = AssignmentId,
                        CustomerId = invoice.CustomerId,
                        CustomerName = customer.CustomerName,
                        DocumentType = invoice.DocumentType,
                        DocumentTypeName = invoice.DocumentType == creditMemo ? "Credit Memo" : "Invoice",
                        InvoiceNo = invoice.InvoiceNo,
                        InvoiceDate = invoice.InvoiceDate,
                        DueDate = invoice.InvoiceDueDate,
                        PONumber = invoice.PONumber,
                        TermId = invoice.TermsId ?? 0,
                        TermName = term.TermsName,
                        IsEligible = invoice.IsEligible,
                        IsEligibleName = invoice.IsEligible ? "Eligible" : "Ineligible",
                        InEligiblityId = invoice.InEligibleId ?? 0,
                        InEligiblityName = code.IneligibleCodeName,
                        IsActive = invoice.IsActive,
                        CreatedBy = invoice.CreatedBy ?? 0,
                        CreatedOn = invoice.CreatedOn
                    }).ToList();
        }

        /// <summary>
        /// Header, totals and status of one assignment, with the name of its creator.
        /// </summary>
        public AssignmentDetailModel GetAssignmentDetail(int AssignmentId)
        {
            // Returns null when the Id or its client is missing, unlike GetAssignmentById. The
            // creator is a left join, so CreatedByName is null for an unknown creator. Null sums
            // and status come back as 0.
            var detail = (from assgn in Entities.Set<Assignment>().Where(x => x.Id == AssignmentId)
                          join client in Entities.Set<ClientDetail>() on assgn.ClientId equals client.Id
                          join user in Entities.Set<User>() on assgn.CreatedBy equals (int?)user.Id into users
                          from user in users.DefaultIfEmpty()
                          select new AssignmentDetailModel
                          {
                              AssignmentId = assgn.Id,
                              ClientId = assgn.ClientId,
                              ClientName = client.CompanyName,
                              AssignmentNumber = assgn.AssignmentNumber,
                              AssignmentDate = assgn.AssignmentDate,
                              Notes = assgn.Notes,
                              TotalAmount = assgn.TotalAmount,
                              InvoiceSum = assgn.InvoiceSum ?? 0,
                              EligibleSum = assgn.EligibleSum ?? 0,
                              InEligibleSum = assgn.InEligibleSum ?? 0,
                              CreditMemoSum = assgn.CreditMemoSum ?? 0,
                              StatusId = assgn.WorkFlowRuleId ?? 0,
                              CreatedBy = assgn.CreatedBy ?? 0,
                              CreatedByName = user.Name
                          }).FirstOrDefault();
            if (detail != null)
            {
                // The enum name is resolved in memory, as in the approval list.
                detail.StatusName = ((GlobalEnums.WorkFlowRule)detail.StatusId).ToString();
            }
            return detail;
        }

        /// <summary>
        /// How many initial approvals the assignment has had: the workflow rows that moved it to
        /// FinalApprovalCompleted.
        /// </summary>
        public int CheckAssignmentFirstApprovalDone(int AssignmentId)
        {
            int initialApproval = (int)JALRINEX.Common.AssignmentFlowStatus.FinalApprovalCompleted;
            // Filtering on AssignmentWorkflowId limits the count to assignment workflow rows for
            // this assignment, the kind Save and UpdateAssignmentStatus write.
            return Entities.Set<WorkFlowTransaction>().Count(x => x.WorkFlowId == AssignmentWorkflowId && x.WorkFlowForId == AssignmentId && x.WorkFlowRuleId == initialApproval);
        }

        /// <summary>
        /// True when the given user gave the assignment's initial approval.
        /// </summary>
        public bool CheckUserInitallyApprovedAssignment(int AssignmentId, int userId)
        {
            int initialApproval = (int)JALRINEX.Common.AssignmentFlowStatus.FinalApprovalCompleted;
            // Same filter as the count above, narrowed to rows whose CreatedBy equals the given
            // user.
            return Entities.Set<WorkFlowTransaction>().Any(x => x.WorkFlowId == AssignmentWorkflowId && x.WorkFlowForId == AssignmentId && x.WorkFlowRuleId == initialApproval && x.CreatedBy == userId);
        }
        #endregion

    }
}
