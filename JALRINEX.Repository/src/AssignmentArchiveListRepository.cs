/*
 * Archives and restores assignments by switching their IsActive and IsArchive flags, and lists the
 * invoices of archived assignments under optional filters. One JALRINEXEntities context is stored
 * in Entities and also handed to the base class, so the Set queries here and the base Update calls
 * work on the same tracked entities. Archiving runs inside a serializable
 * TransactionScopeUnitOfWork and also calls InvoiceRepository for the same ids, so that property
 * must be assigned before archiving. The filtered list is built as a single database query and
 * only turned into models after it has been read.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;
using System.Transactions;

namespace JALRINEX.Repository
{
    public class AssignmentArchiveListRepository : EntityFrameworkRepository<Assignment, int>, IAssignmentArchiveListRepository
    {
        public DbContext Entities { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }

        public AssignmentArchiveListRepository()
        {
            Entities = new JALRINEXEntities();
            // The base class receives the same context, so entities loaded through Entities can be
            // passed straight to Update.
            DbContext = Entities;
        }

        /// <summary>
        /// Marks each assignment whose Id is in assId.Ids as inactive and archived, and writes the
        /// deleting user and the current time into CreatedBy and CreatedOn. Ids with no matching
        /// row are skipped, and an empty Ids list changes no assignments.
        /// </summary>
        public void deleteAssignmentsArchiveList(DeleteBaseModel assId)
        {
            using (var transactionScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var unitOfWork = new UnitOfWork(Entities,true))
                {
                    foreach (var assgin in Entities.Set<Assignment>().Where(a => assId.Ids.Contains(a.Id)))
                    {
                        assgin.IsActive = false;
                        assgin.IsArchive = true;
                        assgin.CreatedBy = assId.DeletedBy;
                        assgin.CreatedOn = DateTimeOffset.Now;
                        Update(assgin);
                    }
                    #region "Invoices archive"
                    // This runs inside both the unit of work and the serializable scope, before
                    // either of them saves.
                    InvoiceRepository.SetInvoicesAsInactiveForAssignments(assId, true);
                    #endregion
                    unitOfWork.SaveChanges();
                }

                // The outer scope is completed only after the inner save has returned without
                // throwing.
                transactionScope.SaveChanges();
            }
        }

        /// <summary>
        /// Reverses the archive for the ids in assId.Id. The restoring user goes into CreatedBy,
        /// but the time goes into ModifiedOn. This path opens no transaction scope and does not
        /// change any invoices.
        /// </summary>
        public void restoreAssignmentsArchiveList(RestoreModel assId)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var assign in Entities.Set<Assignment>().Where(a => assId.Id.Contains(a.Id)))
                {
                    assign.IsArchive = false;
                    assign.IsActive = true;
                    assign.CreatedBy = assId.restoredBy;
                    assign.ModifiedOn = DateTimeOffset.Now;
                    Update(assign);
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Invoices of archived assignments, one row per invoice carrying its assignment's id (the
        /// id that delete and restore take), narrowed by client (0 = all), assignment number
        /// (contains), assignment date range and amount range; newest assignment first.
        /// </summary>
        public System.Collections.Generic.IEnumerable<AssignmentArchiveListModel> getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel assignSearch)
        {
            // The credit-memo value is taken once as a local because it is compared in the
            // in-memory projection after AsEnumerable.
            int creditMemo = (int)GlobalEnums.AssignmentDocType.C;
            // Each filter adds another Where to the same IQueryable, and nothing reaches the
            // database until ToList.
            var assignments = Entities.Set<Assignment>().Where(x => x.IsArchive);
            if (assignSearch.ClientId > 0)
            {
                assignments = assignments.Where(x => x.ClientId == assignSearch.ClientId);
            }
            if (!string.IsNullOrWhiteSpace(assignSearch.AssignmentNumber))
            {
                var number = assignSearch.AssignmentNumber.Trim();
                assignments = assignments.Where(x => x.AssignmentNumber.Contains(number));
            }
            if (assignSearch.StartDate.HasValue)
            {
                // Copying the filter values into locals lets Entity Framework send them as plain
                // parameters instead of translating Nullable.Value.
                var startDate = assignSearch.StartDate.Value;
                assignments = assignments.Where(x => x.AssignmentDate >= startDate);
            }
            if (assignSearch.EndDate.HasValue)
            {
                // Adding one day and comparing with a strict < makes the end day inclusive, so an
                // assignment at any time on the EndDate day passes but one at midnight of the next
                // day does not.
                var endDate = assignSearch.EndDate.Value.AddDays(1);
                assignments = assignments.Where(x => x.AssignmentDate < endDate);
            }

            // The inner joins to client, invoice and customer drop any archived assignment that
            // has no invoice or no matching client or customer. The left joins keep rows that have
            // no terms or ineligible code, with a null term or code. An assignment with three
            // invoices yields three rows. The (int?) casts make the key types match the nullable
            // foreign keys.
            var rows = from assignment in assignments
                       join client in Entities.Set<ClientDetail>() on assignment.ClientId equals client.Id
                       join invoice in Entities.Set<Invoice>() on (int?)assignment.Id equals invoice.AssignmentId
                       join customer in Entities.Set<CustomerDetail>() on invoice.CustomerId equals customer.Id
                       join term in Entities.Set<Terms>() on invoice.TermsId equals (int?)term.Id into terms
                       from term in terms.DefaultIfEmpty()
                       join code in Entities.Set<IneligibleCode>() on invoice.InEligibleId equals (int?)code.Id into codes
                       from code in codes.DefaultIfEmpty()
                       select new { assignment, client, invoice, customer, term, code };
            // The amount bounds test each invoice, not the assignment total. In SQL a null
            // InvoiceAmount fails either comparison, so that row is dropped once a bound is given.
            if (assignSearch.FromDollar.HasValue)
            {
                var fromDollar = assignSearch.FromDollar.Value;
                rows = rows.Where(x => x.invoice.InvoiceAmount >= fromDollar);
            }
            if (assignSearch.ToDollar.HasValue)
            {
                var toDollar = assignSearch.ToDollar.Value;
                rows = rows.Where(x => x.invoice.InvoiceAmount <= toDollar);
            }

            // The ordering runs in SQL. After AsEnumerable the projection runs in memory, where
            // null term and code give null names, the credit-memo type gives the label "Credit
            // Memo" and everything else "Invoice", and a null amount becomes 0.
            return rows.OrderByDescending(x => x.assignment.AssignmentDate).ThenBy(x => x.invoice.Id).AsEnumerable()
                .Select(x => new AssignmentArchiveListModel
                {
                    Id = x.assignment.Id,
                    ClientId = x.assignment.ClientId,
                    ClientName = x.client.CompanyName,
                    CustomerName = x.customer.CustomerName,
                    DocTypename = x.invoice.DocumentType == creditMemo ? "Credit Memo" : "Invoice",
                    PONumber = x.invoice.PONumber,
                    TermsName = x.term == null ? null : x.term.TermsName,
                    Eligibility = x.invoice.IsEligible,
                    IneligibleCode = x.code == null ? null : x.code.IneligibleCodeName,
                    Amount = x.invoice.InvoiceAmount ?? 0,
                    AssignmentNumber = x.assignment.AssignmentNumber,
                    AssignmentDate = x.assignment.AssignmentDate,
                    DueDate = x.invoice.InvoiceDueDate
                }).ToList();
        }
    }
}
