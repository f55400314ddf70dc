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
            DbContext = Entities;
        }

        public void deleteAssignmentsArchiveList(DeleteBaseModel assId)
        {
            // The serializable scope keeps the assignment flags and invoice archiving in one
            // transaction, so both commit or neither does.
            using (var transactionScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (var unitOfWork = new UnitOfWork(Entities,true))
                {
                    foreach (var assgin in Entities.Set<Assignment>().Where(a => assId.Ids.Contains(a.Id)))
                    {
                        assgin.IsActive = false;
                        assgin.IsArchive = true;
                        // CreatedBy and CreatedOn are overwritten with who archived and when.
                        assgin.CreatedBy = assId.DeletedBy;
                        assgin.CreatedOn = DateTimeOffset.Now;
                        Update(assgin);
                    }
                    #region "Invoices archive"
                    // Invoices of the same assignments are flagged inactive before the save,
                    // inside the same scope.
                    InvoiceRepository.SetInvoicesAsInactiveForAssignments(assId, true);
                    #endregion
                    unitOfWork.SaveChanges();
                }

                // Commits the outer scope; an exception before this rolls back both changes.
                transactionScope.SaveChanges();
            }
        }

        public void restoreAssignmentsArchiveList(RestoreModel assId)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // Restores without a transaction scope; invoices are not touched here.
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
    }
}
