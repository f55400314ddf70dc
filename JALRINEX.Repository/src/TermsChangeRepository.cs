/*
 * Manages invoice term-change requests: saving them, deactivating or approving selected ones, and
 * listing them for reports and for approval. The repository builds its own context, and the
 * invoice repository passed to the constructor is used only during approval, to carry each revised
 * due date onto its invoice. Delete and approve walk the caller's selection, load each
 * still-active record by id, change it, then commit all changes with one SaveChanges; they report
 * 1 on success and -1 on any exception. The report list comes from a stored procedure, the
 * approval list from a LINQ join.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using System.Data.SqlClient;
using System;

namespace JALRINEX.Repository
{
    public class TermsChangeRepository : EntityFrameworkRepository<InvoiceTermChange, int>, ITermsChangeRepository
    {

        public System.Data.Entity.DbContext Entities
        {
            get;
            set;
        }
        /// <summary>
        /// Called once per approved item inside ApproveTermChanges, before this repository's own
        /// SaveChanges runs.
        /// </summary>
        public IInvoiceRepository invoice;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="invoiceRepository">Invoice repository</param>
        public TermsChangeRepository(IInvoiceRepository invoiceRepository)
        {
            this.Entities = new JALRINEX.Models.JALRINEXEntities();
            this.DbContext = Entities;
            this.invoice = invoiceRepository;
        }

        public int Save(InvoiceTermChange terms)
        {
            // Stays 0 only until SaveChanges succeeds; any exception propagates out, so the method
            // returns 1 or throws.
            int result = 0;

            using (IUnitOfWork uow = new UnitOfWork(Entities))
            {
                // An Id above zero updates an existing term change; otherwise the record is
                // inserted.
                if (terms.Id > 0)
                {
                    this.Update(terms);
                }
                else
                {
                    this.Create(terms);
                }
                uow.SaveChanges();
                result = 1;
            }

            return result;
        }

        public int DeleteTermChange(TermsChangeUpdateModel termChange)
        {
            int result = 0;
            try
            {
                using (IUnitOfWork uow = new UnitOfWork(Entities))
                {
                    for (int i = 0; i < termChange.selctedTermChanges.Count && termChange.selctedTermChanges != null; i++)
                    {
                        // Only the Id of each selected item is used; the rest of the submitted
                        // item is ignored when deleting.
                        var clienttransferId = termChange.selctedTermChanges[i].Id;
                        // Only active records match, so an unknown id or one already deactivated
                        // is skipped without error.
                        var termCh = Entities.Set<InvoiceTermChange>().Where(clnt => clnt.IsActive == true && clnt.Id == clienttransferId).FirstOrDefault();
                        if (termCh != null)
                        {
                            // Deleting is a soft delete: the row stays but is marked inactive, and
                            // CreatedBy and CreatedOn are overwritten with the acting user and the
                            // current time.
                            termCh.IsActive = false;
                            termCh.CreatedBy = termChange.UserId;
                            termCh.CreatedOn = DateTimeOffset.Now;
                            this.Update(termCh);
                        }
                    }
                    // One SaveChanges after the loop commits every deactivation together.
                    uow.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                // Any exception, including one from SaveChanges, is turned into -1 instead of
                // being thrown.
                return -1;
            }

        }
        public int ApproveTermChanges(TermsChangeUpdateModel termChange)
        {
            int result = 0;
            try
            {
                using (IUnitOfWork uow = new UnitOfWork(Entities))
                {
                    for (int i = 0; i < termChange.selctedTermChanges.Count && termChange.selctedTermChanges != null; i++)
                    {
                        var clienttransferId = termChange.selctedTermChanges[i].Id;
                        // The filter checks IsActive but not IsApproved, so an active change that
                        // was already approved matches again and is stamped again.
                        var termCh = Entities.Set<InvoiceTermChange>().Where(clnt => clnt.IsActive == true && clnt.Id == clienttransferId).FirstOrDefault();
                        if (termCh != null)
                        {
                            termCh.IsApproved = true;
                            termCh.DateApproved = DateTimeOffset.Now;
                            termCh.CreatedBy = termChange.UserId;
                            termCh.CreatedOn = DateTimeOffset.Now;
                            this.Update(termCh);

                            // The invoice id and revised due date come from the caller's selected
                            // item, not from the stored record, and are handed to the invoice
                            // repository.
                            var invoice1 = new TermChangeApprovalListModel();
                            invoice1.InvoiceId = termChange.selctedTermChanges[i].InvoiceId;
                            invoice1.RevisedDueDate = termChange.selctedTermChanges[i].RevisedDueDate;
                            invoice.SaveTermChangeInvoices(invoice1);
                        }
                    }
                    uow.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public IEnumerable<TermChangeReportListModel> GetTermChangeList(TermChangeReportModel model)
        {
            // A missing or "null" customer id becomes 0; otherwise the text is parsed, so "17"
            // becomes 17 and non-numeric text throws.
            int cutomerid = (model.CustomerId == null || model.CustomerId == "null") ? 0 : Convert.ToInt32(model.CustomerId);
            SqlParameter Clientparam = new SqlParameter("ClientId", model.ClientId);
            SqlParameter customerIdparam = new SqlParameter("CustomerId", cutomerid);
            SqlParameter AccountExecutive = new SqlParameter("AccountExecutive", model.AccountExecutive);
            // Missing start or end dates are sent as database nulls.
            SqlParameter wioStartDateparam = !model.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value) : new SqlParameter("StartDate", model.StartDate);
            SqlParameter wioEndDateparam = !model.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value) : new SqlParameter("EndDate", model.EndDate);
            // The five parameters fill the EXEC placeholders by position, so their order must
            // match the procedure.
            var logs = ExecuteStoredProcedure<TermChangeReportListModel>("EXEC JALRINEX_SP_GetTermChangeReport @ClientId, @CustomerId, @AccountExecutive, @StartDate, @EndDate", Clientparam, customerIdparam, AccountExecutive, wioStartDateparam, wioEndDateparam);
            return logs;
        }

        /// <summary>
        /// Term changes awaiting approval (active, not yet approved) with their invoice, client
        /// and customer, oldest request first.
        /// </summary>
        public IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList()
        {
            // Inner joins leave out any term change whose invoice, customer or client row is
            // missing; the customer is reached through the invoice's CustomerId, the client
            // through the term's own ClientId.
            return (from term in Entities.Set<InvoiceTermChange>()
                    join inv in Entities.Set<Invoice>() on term.InvoiceId equals inv.Id
                    join customer in Entities.Set<CustomerDetail>() on inv.CustomerId equals customer.Id
                    join client in Entities.Set<ClientDetail>() on term.ClientId equals client.Id
                    where term.IsActive && !term.IsApproved
                    orderby term.DateRequested
                    select new TermChangeApprovalListModel
                    {
                        Id = term.Id,
                        InvoiceId = term.InvoiceId,
                        ClientName = client.CompanyName,
                        DueDate = term.DueDate,
                        RevisedDueDate = term.RequestedDueDate,
                        DateRequested = term.DateRequested,
                        InvoiceNo = inv.InvoiceNo,
                        InvoiceAmount = inv.InvoiceAmount,
                        CustomerName = customer.CustomerName,
                        CustomerNo = customer.CustomerNo,
                        Notes = term.Notes,
                        NoteString = term.Notes == null ? "" : "View Notes"
                    }).ToList();
        }
    }
}
