/*
 * Manages payment terms and finds open invoices for term handling. Term saving returns the stored
 * Id, the name check excludes the term being edited, and two invoice queries pick unpaid invoices
 * of approved, active assignments that have no charge-back: one returns invoice-number lookups,
 * the other detailed rows for changing due dates.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
using Convert = System.Convert;

#endregion

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository for payment terms; each instance owns its own JALRINEXEntities context, shared
    /// with the base class through DbContext.
    /// </summary>
    public class TermsRepository : EntityFrameworkRepository<Terms, int>, ITermsRepository
    {
        public DbContext Entities { get; set; }

        public TermsRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public int Save(Terms terms)
        {
            var id = 0;
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // An Id above zero updates the term; otherwise it is created.
                if (terms.Id > 0)
                    Update(terms, true);
                else
                    Create(terms);
                unitOfWork.SaveChanges();
                // Read after SaveChanges so a newly created term can report the key it was stored
                // with.
                id = terms.Id;
            }

            return id;
        }

        public IEnumerable<Terms> GetTermsList()
        {
            return Get();
        }

        public decimal? GetDiscountForTerm(int TermId)
        {
            // When no active term has this Id, FirstOrDefault yields the default value instead of
            // throwing.
            return Entities.Set<Terms>().Where(x => x.Id == TermId && x.IsActive == true).Select(x => x.DiscountPercent).FirstOrDefault();
        }

        public bool GetTermsByName(int id, string termsName)
        {
            // Id 0 means a new term, so any existing term with the name counts; for an existing
            // term its own row is skipped. Example: term 5 named "Net 30" gives false for (5, "Net
            // 30") but true for (0, "Net 30").
            if (id == 0)
                return Entities.Set<Terms>().Any(x => x.TermsName.Equals(termsName));
            return Entities.Set<Terms>().Where(x => x.Id != id).Any(x => x.TermsName.Equals(termsName));
        }

        public IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId)
        {
            try
            {
                // Not approved assignments won't be considered here.
                int assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);

                // AsEnumerable on invoices makes the joins, grouping and ordering run in memory,
                // each joined set being loaded by its own filtered query. The left join keeps
                // invoices with no active term change or an approved one, and grouping on number,
                // client and customer removes duplicates from multiple relationship or term change
                // rows.
                IEnumerable<InvoiceNoLookUp> invoiceNoLst = (from invoice in Entities.Set<Invoice>().Where(x => x.IsActive == true && x.IsPaid == false && !string.IsNullOrEmpty(x.InvoiceNo)).AsEnumerable()
                                    join assignment in Entities.Set<Assignment>().Where(x => x.IsArchive == false && x.IsActive == true && x.WorkFlowRuleId != null && x.WorkFlowRuleId == assignmentapprovedId) on invoice.AssignmentId equals assignment.Id
                                    join relationship in Entities.Set<CustomerClientRelationship>() on invoice.CustomerId equals relationship.CustomerId
                                    join customer in Entities.Set<CustomerDetail>() on relationship.CustomerId equals customer.Id
                                    join term_tmp in Entities.Set<InvoiceTermChange>().Where(x => x.IsActive == true) on invoice.Id equals term_tmp.InvoiceId into terms
                                    from term_final in terms.DefaultIfEmpty()
                                    where invoice.IsActive && invoice.IsChargeBack != true && invoice.ChargeBackId == null && assignment.WorkFlowRuleId == assignmentapprovedId && assignment.IsActive == true && invoice.IsPaid != true && assignment.ClientId == ClientId && (term_final == null || term_final.IsApproved == true)
                                    orderby invoice.InvoiceNo
                                    group new { invoice.InvoiceNo } by new { invoice.InvoiceNo, assignment.ClientId, invoice.CustomerId } into g
                                    select new InvoiceNoLookUp { InvoiceNo = g.Key.InvoiceNo, ClientId = g.Key.ClientId, CustomerId = g.Key.CustomerId })
                                    .ToList();
                // A ClientId or CustomerId of 0 skips that filter.
                if (ClientId != 0)
                    invoiceNoLst = invoiceNoLst.Where(x => x.ClientId == ClientId);
                if (CustomerId != 0)
                    invoiceNoLst = invoiceNoLst.Where(x => x.CustomerId == CustomerId);

                // Text and value are both the invoice number, sorted by it.
                return invoiceNoLst.Select(s => new BaseLookup { text = s.InvoiceNo, value = s.InvoiceNo })
                                   .OrderBy(x => x.text)
                                   .ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Open invoices of the client and customer whose due date may be changed: the same set
        /// as getInvoiceNoLookup (approved assignment, unpaid, outside any charge-back, no term
        /// change still awaiting approval). A non-empty invoice number narrows it to that invoice.
        /// </summary>
        public IEnumerable<TermChangeListModel> GetInvoiceforTermChanges(int clientId, int customerId, string invoiceNo = "")
        {
            int assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);
            // Kept as a query so it becomes a subquery: an invoice with any active, unapproved
            // term change is left out.
            var pendingTermChanges = Entities.Set<InvoiceTermChange>().Where(t => t.IsActive && !t.IsApproved);
            // AsNoTracking keeps these rows out of the Entities change tracker, as they are only
            // read.
            var invoices = from invoice in Entities.Set<Invoice>().AsNoTracking()
                           join assignment in Entities.Set<Assignment>().AsNoTracking() on invoice.AssignmentId equals (int?)assignment.Id
                           join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                           where invoice.IsActive && !invoice.IsPaid && !invoice.IsChargeBack && invoice.ChargeBackId == null
                                 && assignment.IsActive && !assignment.IsArchive && assignment.WorkFlowRuleId == assignmentapprovedId
                                 && assignment.ClientId == clientId && invoice.CustomerId == customerId
                                 && !pendingTermChanges.Any(t => t.InvoiceId == invoice.Id)
                           select new { invoice, customer };
            if (!string.IsNullOrEmpty(invoiceNo))
            {
                // Both sides are trimmed, so an input of " INV1" matches a stored "INV1".
                invoices = invoices.Where(x => x.invoice.InvoiceNo.Trim() == invoiceNo.Trim());
            }

            // Filtering and ordering run in the database; after AsEnumerable the projection runs
            // in memory, turning a null GrossAmount into 0 and IsEligible into "Eligible" or
            // "Ineligible".
            return invoices.OrderBy(x => x.invoice.InvoiceNo).AsEnumerable().Select(x => new TermChangeListModel
            {
                Id = x.invoice.Id,
                InvoiceId = x.invoice.Id,
                CustomerId = x.customer.Id,
                CustomerName = x.customer.CustomerName,
                InvoiceNo = x.invoice.InvoiceNo,
                PONumber = x.invoice.PONumber,
                InvoiceDate = x.invoice.InvoiceDate,
                DueDate = x.invoice.InvoiceDueDate,
                GrossAmount = x.invoice.GrossAmount ?? 0,
                Status = x.invoice.IsEligible ? "Eligible" : "Ineligible"
            }).ToList();
        }
    }
}
