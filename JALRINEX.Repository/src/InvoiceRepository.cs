/*
 * Reads and writes Invoice rows through one Entity Framework context that the constructor creates
 * and hands to the generic base repository, so the base Create, Update and Delete calls and the
 * queries here track the same entities. Write methods open a UnitOfWork on that context, load or
 * receive invoices, change their fields, mark them with Update or Create, and commit once with
 * SaveChanges at the end. Cash application also adds a new open invoice for each short-paid one,
 * numbered from the old invoice number. Several read methods join invoices to assignments,
 * customers and clients, keep open invoices under approved assignments, and shape the rows into
 * lookup or grid models.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class InvoiceRepository : EntityFrameworkRepository<Invoice, int>, IInvoiceRepository
    {
        /// <summary>
        /// Context shared with the base repository; every UnitOfWork and query in this class is
        /// built on it.
        /// </summary>
        public DbContext Entities { get; set; }

        public InvoiceRepository()
            : base()
        {
            // A new context per repository instance, so entities loaded by one instance are
            // tracked only by that instance.
            Entities = new JALRINEXEntities();
            // Assigning the same object to the base DbContext makes the base Create, Update and
            // Delete work on the context the queries here use; without it the base calls would
            // mark entities in a different context and SaveChanges here would not write them.
            DbContext = Entities;
        }

        public int Save(Invoice inv)
        {
            // The -1 is replaced once SaveChanges returns; an exception propagates instead of
            // returning it.
            int returnValue = -1;
            using (var uw = new UnitOfWork(Entities))
            {
                // A positive Id means a stored invoice, which is updated; Id 0 or below is treated
                // as new and inserted.
                if (inv.Id > 0)
                {
                    Update(inv, true);
                }
                else
                {
                    Create(inv);
                }
                uw.SaveChanges();
                // Id is read only after SaveChanges so that a newly created invoice reports the
                // key set during the insert rather than its pre-save value.
                returnValue = inv.Id;
            }

            return returnValue;
        }

        public int DeleteInvoice(int InvoiceId)
        {
            using (var uw = new UnitOfWork(Entities))
            {

                // Looks the invoice up by key in this context so the entity handed to Delete is
                // one the context tracks.
                var posting = Entities.Set<Invoice>().Where(i => i.Id == InvoiceId).FirstOrDefault();

                if (posting != null)
                {
                    Delete(posting);
                }
                // SaveChanges runs even when no invoice matched, and the method reports 1 in both
                // cases.
                uw.SaveChanges();
                return 1;
            }
        }
        public int Save(IEnumerable<Invoice> invoices)
        {
            int returnValue = -1;
            // All invoices share one UnitOfWork and a single SaveChanges, so they are committed
            // together rather than one by one.
            using (var uw = new UnitOfWork(Entities))
            {
                foreach (var inv in invoices)
                {
                    if (inv.Id > 0)
                    {
                        Update(inv, true);
                    }
                    else
                    {
                        Create(inv);
                    }
                }

                uw.SaveChanges();
                // Reports 1 after the commit whatever the number of invoices, including an empty
                // sequence.
                returnValue = 1;
            }

            return returnValue;
        }

        public void SetInvoicesAsInactiveForAssignments(DeleteBaseModel assId, bool keepcontext)
        {
            // keepcontext is passed straight to the UnitOfWork along with the shared context.
            using (var uw = new UnitOfWork(Entities, keepcontext))
            {
                // A null AssignmentId is compared as 0, so an Ids list containing 0 also matches
                // invoices that have no assignment. Inactive invoices are included and are
                // rewritten as well.
                var Invoices = Entities.Set<Invoice>().Where(o => assId.Ids.Contains(o.AssignmentId ?? 0));

                foreach (Invoice invoice in Invoices)
                {
                    invoice.IsActive = false;
                    // The deleting user and the current time are written into CreatedBy and
                    // CreatedOn; no separate modified fields are set here.
                    invoice.CreatedBy = assId.DeletedBy;
                    invoice.CreatedOn = DateTimeOffset.Now;
                    Update(invoice, true);
                }

                uw.SaveChanges();
            }
        }
        public void SavePaidAmount(ClientCashInvoiceLiteModel model)
        {
            using (var uw = new UnitOfWork(Entities))
            {
                // Ids come from the posted cash rows, so each invoice the query returns has at
                // least one matching row for the lookups below; with duplicate ids the first row
                // wins.
                var Ids = model.CashInvoices.Select(x => x.Id).ToArray();

                // Only active invoices are paid; a posted id whose invoice is inactive or missing
                // is skipped without error.
                var Invoices = Entities.Set<Invoice>().Where(invoice => Ids.Contains(invoice.Id) && invoice.IsActive == true);

                foreach (Invoice item in Invoices)
                {
                    item.PaidAmount = model.CashInvoices.Where(x => x.Id == item.Id).FirstOrDefault().PaidAmount;

                    // A short-paid invoice gets a cash discount of 0; any other gets paid minus
                    // invoice amount, for example 980 paid on a 1000 invoice gives -20, and 1000
                    // paid gives 0.
                    item.CashDiscount = model.CashInvoices.Any(x => x.Id == item.Id && x.PaymentStatus == "ShortPay") ? 0 : (item.PaidAmount - item.InvoiceAmount);

                    item.PaidDate = DateTimeOffset.Now;
                    // Payment type is chosen from the maintenance type and the row status: type 2
                    // gives 2 for a short pay and 1 otherwise, type 14 gives 5 regardless of
                    // status, any other type gives 4 for a short pay and 3 otherwise.
                    item.PaymentType = model.MaintenanceType == 2//2 Payment
                        ? (model.CashInvoices.Where(x => x.Id == item.Id).FirstOrDefault().PaymentStatus == "ShortPay" ? 2 : 1)
                        : (model.MaintenanceType == 14)//14-Delete Cash App
                            ? 5
                            : (model.CashInvoices.Where(x => x.Id == item.Id).FirstOrDefault().PaymentStatus == "ShortPay" ? 4 : 3);
                    item.PaymentTypeId = model.CashAppId;

                    item.IsPaid = true;
                    // The user comes from the first entry of model.Invoices, so that list must
                    // hold at least one entry.
                    item.CreatedBy = model.Invoices.FirstOrDefault().CreatedBy;
                    item.CreatedOn = DateTimeOffset.Now;
                    Update(item, true);
                }
                //ShortPay

                var shortPayIds = model.CashInvoices.Where(x => x.PaymentStatus == "ShortPay").Select(x => x.Id).ToArray();

                // Invoices is a query, so this loop runs it again with the short-pay filter; the
                // first loop left IsActive unchanged, so the same active short-paid invoices match
                // here.
                foreach (Invoice item in Invoices.Where(invoice => shortPayIds.Contains(invoice.Id)))
                {
                    var newItem = new Invoice();

                    newItem.CustomerId = item.CustomerId;
                    newItem.AssignmentId = item.AssignmentId;
                    newItem.DocumentType = item.DocumentType;
                    // The new invoice number is derived from the short-paid invoice's number, so
                    // repeated short pays on the same chain count upward.
                    newItem.InvoiceNo = SetShortPayInvoiceNo(item.InvoiceNo);
                    newItem.IsOpenDiscount = true;
                    newItem.InvoiceDate = item.InvoiceDate;
                    newItem.InvoiceDueDate = item.InvoiceDueDate;
                    newItem.PONumber = item.PONumber;
                    newItem.TermsId = item.TermsId;
                    newItem.ShippingId = item.ShippingId;
                    newItem.TrackingNo = item.TrackingNo;
                    newItem.IsEligible = item.IsEligible;
                    newItem.InEligibleId = item.InEligibleId;
                    // An eligible original gives no ineligible date; an ineligible one gets the
                    // current time, not the original's date.
                    newItem.InEligibleDate = item.IsEligible ? (DateTimeOffset?)null : DateTimeOffset.Now;
                    // The shortage is the whole amount of the new invoice, used for both invoice
                    // and gross amount, and it starts unpaid and active.
                    newItem.InvoiceAmount = model.CashInvoices.Where(x => x.Id == item.Id).First().ShortageAmount;
                    newItem.GrossAmount = model.CashInvoices.Where(x => x.Id == item.Id).First().ShortageAmount;
                    newItem.DiscountAmount = 0;
                    newItem.PaymentTypeId = model.CashAppId;

                    newItem.IsPaid = false;
                    newItem.IsActive = true;
                    newItem.CreatedBy = model.Invoices.FirstOrDefault().CreatedBy;
                    newItem.CreatedOn = DateTimeOffset.Now;
                    Create(newItem);
                }

                // The payments and the new short-pay invoices are committed together by this
                // single SaveChanges.
                uw.SaveChanges();
            }
        }

        /// <summary>
        /// Builds the next short-pay number from the text before the first '/'. "INV100" has no
        /// '/', so Counter stays 1 and gives "INV100/OD1"; "INV100/OD1" splits into "INV100" and
        /// "OD1", the "1" after the first two characters becomes 2, giving "INV100/OD2".
        /// </summary>
        private string SetShortPayInvoiceNo(string invNo)
        {
            var Counter = 1;

            var InvSplit = invNo.Split('/');

            if (InvSplit.Count() > 1)
            {
                // The part after the first '/' must be two characters followed by an integer,
                // otherwise Convert.ToInt32 throws; any text after a second '/' is dropped from
                // the result.
                Counter = Convert.ToInt32(InvSplit[1].Substring(2)) + 1;
            }

            return InvSplit[0] + "/OD" + Counter;
        }
        public bool IsInvoiceNoPresent(int id, string invno, int clientId)
        {
            var isPresent = false;

            // Id 0 stands for an invoice not yet saved, so every invoice of the client counts;
            // otherwise the invoice itself is excluded so it does not clash with its own number.
            if (id == 0)
            {
                // Numbers are compared after trimming both sides, and inactive invoices also
                // count; the client is taken from the invoice's assignment.
                isPresent = Entities.Set<Invoice>().Any(x => x.InvoiceNo.Trim() == invno.Trim() && x.Assignment.ClientId == clientId);
            }
            else
            {
                isPresent = Entities.Set<Invoice>().Where(x => x.Id != id).Any(x => x.InvoiceNo.Trim() == invno.Trim() && x.Assignment.ClientId == clientId);
            }

            return isPresent;
        }
        public IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId)
        {
            try
            {
                var assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);
                // AsEnumerable ends the database query after the first filter, so the joins,
                // grouping and ordering below run in memory over the loaded invoices and
                // assignments.
                IEnumerable<InvoiceNoLookUp> InvoicesIn = Entities.Set<Invoice>().Where(x => x.IsActive == true && x.IsPaid == false && !string.IsNullOrEmpty(x.InvoiceNo)).AsEnumerable()
                             .Join(Entities.Set<Assignment>().Where(x => x.IsArchive == false && x.IsActive == true && x.WorkFlowRuleId != null && x.WorkFlowRuleId == assignmentapprovedId), invoice => invoice.AssignmentId, assignment => (int?)assignment.Id, (invoice, assignment) => new { invoice, assignment })
                               .Join(Entities.Set<CustomerClientRelationship>(), a => (int?)a.invoice.CustomerId, relationship => relationship.CustomerId, (a, relationship) => new { a, relationship })
                               .Join(Entities.Set<CustomerDetail>(), a => a.relationship.CustomerId, customer => (int?)customer.Id, (a, customer) => new { a, customer })
                               .Where(a => a.a.a.invoice.IsActive
                               && !a.a.a.invoice.IsChargeBack
                               && a.a.a.invoice.ChargeBackId == null
                               && a.a.a.assignment.WorkFlowRuleId == assignmentapprovedId
                               && a.a.a.assignment.IsActive && !a.a.a.invoice.IsPaid
                               && a.a.a.assignment.ClientId == ClientId)
                               .OrderBy(a => a.a.a.invoice.InvoiceNo)
                               .GroupBy(a => new { InvoiceNo = a.a.a.invoice.InvoiceNo, ClientId = a.a.a.assignment.ClientId, CustomerId = a.a.a.invoice.CustomerId }, a => new { a.a.a.invoice.InvoiceNo })
                               .Select(g => new InvoiceNoLookUp { InvoiceNo = g.Key.InvoiceNo, ClientId = g.Key.ClientId, CustomerId = g.Key.CustomerId }).ToList();

                // A nonzero ClientId keeps that client's rows; 0 skips this filter.
                if (ClientId != 0)
                {
                    InvoicesIn = InvoicesIn.Where(x => x.ClientId == ClientId);
                }

                // A CustomerId of 0 leaves every customer in, so the same invoice number held by
                // two customers yields two lookup entries.
                if (CustomerId != 0)
                {
                    InvoicesIn = InvoicesIn.Where(x => x.CustomerId == CustomerId);
                }

                // Both text and value of each lookup entry are the invoice number, not the invoice
                // key.
                return InvoicesIn.Select(s => new BaseLookup { text = s.InvoiceNo, value = s.InvoiceNo }).OrderBy(x => x.text).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IQueryable<InvoiceLookup> getInvoiceLookup(string name)
        {
            // The query stays unexecuted and untracked; the caller runs it. Matches are active
            // invoices whose number starts with the trimmed name, ordered by number, and each
            // carries its key as value.
            var invoice = Entities.Set<Invoice>().AsNoTracking().Where(x => x.IsActive == true && x.InvoiceNo != null && x.InvoiceNo.StartsWith(name.Trim())).Select(y => new InvoiceLookup { value = y.Id, number = y.InvoiceNo }).OrderBy(x => x.number);
            return invoice;
        }

        public int BulkInvoiceEligibilityUpdate(IEnumerable<ClientEligibility> clientInvoies)
        {
            var returnValue = 0;

            try
            {
                // true is passed to the UnitOfWork together with the shared context.
                using (var uw = new UnitOfWork(Entities, true))
                {
                    foreach (var row in clientInvoies)
                    {
                        // Each row is loaded with its own query; an unknown or inactive invoice is
                        // skipped, not reported.
                        var invoice = Entities.Set<Invoice>().Where(i => i.Id == row.InvoiceId && i.IsActive == true).FirstOrDefault();
                        if (invoice != null)
                        {
                            invoice.IsEligible = row.IsEligible;
                            // Marking ineligible stores the row's reason and the current time;
                            // marking eligible clears both, so an invoice never keeps a reason
                            // once eligible.
                            if (!row.IsEligible)
                            {
                                invoice.InEligibleId = row.InEligibleId;
                                invoice.InEligibleDate = DateTimeOffset.Now;
                            }
                            if (row.IsEligible)
                            {
                                invoice.InEligibleId = null;
                                invoice.InEligibleDate = null;
                            }
                            invoice.ModifiedBy = row.CreatedBy;
                            invoice.ModifiedOn = DateTimeOffset.Now;
                            Update(invoice, true);

                        }
                    }

                    uw.SaveChanges();
                    returnValue = 1;
                }

                // Returns 1 after the commit; any exception thrown in the block, including one
                // from SaveChanges, is caught and turned into -1.
                return returnValue;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        public int BulkInvoiceChargeBacksUpdate(IEnumerable<Invoice> clientInvoies, int id)
        {
            var returnValue = -1;
            using (var uw = new UnitOfWork(Entities, true))
            {
                foreach (var row in clientInvoies)
                {
                    // An unknown or inactive invoice id in the list is skipped.
                    var invoice = Entities.Set<Invoice>().Where(i => i.Id == row.Id && i.IsActive == true).FirstOrDefault();
                    if (invoice != null)
                    {
                        // Each invoice found is linked to the charge back id passed in, with
                        // IsChargeBack set to false and the user and time written into CreatedBy
                        // and CreatedOn.
                        invoice.IsChargeBack = false;
                        invoice.ChargeBackId = id;
                        invoice.CreatedBy = row.CreatedBy;
                        invoice.CreatedOn = DateTimeOffset.Now;
                        Update(invoice, true);
                    }
                }
                uw.SaveChanges();
                returnValue = 1;
            }
            return returnValue;
        }
        public void IncludeSumForChargeBackInvoices(List<ChargeBackApproveModel> chargebacks)
        {
            // The threshold and the two workflow rule ids are fixed values used only by this
            // method.
            decimal maxChargeBackAmount = 5000M;
            int currentStateId = 26;
            int nextstepstateId = 27;
            // Fills InvoiceSum and WorkFlowRuleId on each model in place; nothing is saved to the
            // database.
            for (int i = 0; i < chargebacks.Count; i++)
            {
                int chrgbackid = chargebacks[i].ChargeBackId;
                List<int> invoicesIds = chargebacks[i].selectedChargeBackInvoices;
                // Sums the amounts of active invoices that are both in the selected list and
                // linked to this charge back; when no invoice matches the sum is 0.
                decimal ChargeBackSum = Entities.Set<Invoice>()
                    .Where(inv => inv.IsActive == true && inv.ChargeBackId == chrgbackid && invoicesIds.Contains(inv.Id))
                    .Select(inv => inv.InvoiceAmount).Sum(x => (decimal?)x.Value) ?? 0M;
                chargebacks[i].InvoiceSum = ChargeBackSum;
                // Above 5000 the rule alternates: 7000 with current rule 26 moves to 27, while
                // 7000 with any other current rule is set to 26. A sum of 5000 or less, 5000
                // itself included, always goes to 27.
                if (ChargeBackSum > maxChargeBackAmount)
                {
                    chargebacks[i].WorkFlowRuleId = (chargebacks[i].CurrentWorkFlowRuleId == currentStateId ? nextstepstateId : currentStateId);
                }
                else
                {
                    chargebacks[i].WorkFlowRuleId = nextstepstateId;
                }
            }
        }
        public List<int> getAllInvoicesIDListforChargeBack(int chargeBackId)
        {
            // Ids of active invoices linked to the charge back whose IsChargeBack flag is false.
            return Entities.Set<Invoice>().Where(x => x.IsActive == true && x.IsChargeBack == false && x.ChargeBackId == chargeBackId).Select(inv => inv.Id).ToList();
        }
        public int DeleteClientChargeBackInvoices(ChargeBackApproveDeleteModel chargeback)
        {
            var returnValue = -1;
            using (var uw = new UnitOfWork(Entities, true))
            {
                // A null selectedChargeBacks list skips the loop, but SaveChanges still runs and 1
                // is returned.
                for (int i = 0; chargeback.selectedChargeBacks != null && i < chargeback.selectedChargeBacks.Count; i++)
                {
                    int chrgbackid = chargeback.selectedChargeBacks[i].Id;
                    int invoicesId = chargeback.selectedChargeBacks[i].InvoiceId;
                    // The invoice is matched only while it is still linked to the given charge
                    // back id, so a pair that no longer matches is skipped.
                    Invoice invoices = Entities.Set<Invoice>().Where(inv => inv.IsActive == true && inv.Id == invoicesId && inv.ChargeBackId == chrgbackid).FirstOrDefault();

                    if (invoices != null)
                    {
                        // Unlinking clears the charge back id, date and flag together, which
                        // returns the invoice to the open-invoice queries that require all three
                        // to be empty.
                        invoices.ChargeBackId = null;
                        invoices.ChargeBackDate = null;
                        invoices.IsChargeBack = false;
                        invoices.CreatedBy = chargeback.UserId;
                        invoices.CreatedOn = DateTimeOffset.Now;
                        Update(invoices, true);
                    }
                }
                uw.SaveChanges();
                returnValue = 1;
            }
            return returnValue;
        }
        public int DeleteNonSelectedClientChargeBackInvoices(List<ChargeBackApprovalSelectedListModel> chargeBackInvoicesId, int userid)
        {
            var returnValue = -1;
            // Unlike the method above, this UnitOfWork is opened without the extra flag.
            using (var uw = new UnitOfWork(Entities))
            {
                for (int i = 0; i < chargeBackInvoicesId.Count; i++)
                {
                    int invoiceid = chargeBackInvoicesId[i].InvoiceId;
                    int chargebackid = chargeBackInvoicesId[i].Id;
                    // Each entry pairs an invoice with the charge back id it must still be linked
                    // to; active invoices that match are unlinked and the rest are skipped.
                    Invoice invoices = Entities.Set<Invoice>().Where(inv => inv.IsActive == true && inv.Id == invoiceid && inv.ChargeBackId == chargebackid).FirstOrDefault();

                    if (invoices != null)
                    {
                        invoices.IsChargeBack = false;
                        invoices.ChargeBackDate = null;
                        invoices.ChargeBackId = null;
                        invoices.CreatedBy = userid;
                        invoices.CreatedOn = DateTimeOffset.Now;
                        Update(invoices, true);
                    }
                }
                uw.SaveChanges();
                returnValue = 1;
            }
            return returnValue;
        }
        public int SaveTermChangeInvoices(TermChangeApprovalListModel term)
        {
            using (var uw = new UnitOfWork(Entities, true))
            {

                // Only an active invoice with the given key is loaded; its due date is replaced
                // with the revised date.
                var item = Entities.Set<Invoice>().Where(invoice => invoice.Id.Equals(term.InvoiceId) && invoice.IsActive == true).FirstOrDefault();
                item.InvoiceDueDate = term.RevisedDueDate;

                item.CreatedBy = term.UserId;
                item.CreatedOn = DateTimeOffset.Now;
                Update(item, true);

                uw.SaveChanges();
                // Returns 1 after the commit.
                return 1;
            }
        }

        /// <summary>
        /// Open invoices of one client and customer that cash can be applied to: active, unpaid,
        /// outside any charge-back and under an active, approved, unarchived assignment. A
        /// non-empty invoice number narrows the list to that invoice.
        /// </summary>
        public IEnumerable<ClientCashInvoiceModel> GetInvoiceforCashApplication(int clientId, int customerId, string invoiceId = "")
        {
            // The approved-assignment rule id used to filter assignments below.
            var assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);
            // Inner joins drop invoices whose assignment or customer row does not exist, and the
            // where clause is applied in the database.
            var invoices = from invoice in Entities.Set<Invoice>().AsNoTracking()
                           join assignment in Entities.Set<Assignment>().AsNoTracking() on invoice.AssignmentId equals (int?)assignment.Id
                           join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                           where invoice.IsActive && !invoice.IsPaid && !invoice.IsChargeBack && invoice.ChargeBackId == null
                                 && assignment.IsActive && !assignment.IsArchive && assignment.WorkFlowRuleId == assignmentapprovedId
                                 && assignment.ClientId == clientId && invoice.CustomerId == customerId
                           select new { invoice, assignment, customer };
            // The invoice number filter compares trimmed values on both sides; an empty or null
            // number leaves every open invoice in.
            if (!string.IsNullOrEmpty(invoiceId))
            {
                invoices = invoices.Where(x => x.invoice.InvoiceNo.Trim() == invoiceId.Trim());
            }

            // Ordering runs in the database; AsEnumerable then moves the projection to memory,
            // where the due date is formatted as MM/dd/yyyy text, or empty when missing, and a
            // missing invoice or gross amount becomes 0.
            return invoices.OrderBy(x => x.invoice.InvoiceNo).AsEnumerable().Select(x => new ClientCashInvoiceModel
            {
                Id = x.invoice.Id,
                ClientId = x.assignment.ClientId,
                AssignmentId = x.assignment.Id,
                CustomerId = x.invoice.CustomerId,
                CustomerName = x.customer.CustomerName,
                InvoiceNo = x.invoice.InvoiceNo,
                PONumber = x.invoice.PONumber,
                InvoiceDate = x.invoice.InvoiceDate,
                InvoiceAmount = x.invoice.InvoiceAmount ?? 0,
                GrossAmount = x.invoice.GrossAmount ?? 0,
                PaidAmount = x.invoice.PaidAmount,
                DiscountAmount = x.invoice.DiscountAmount,
                Status = x.invoice.IsEligible ? "Eligible" : "Ineligible",
                DueDate = x.invoice.InvoiceDueDate.HasValue ? x.invoice.InvoiceDueDate.Value.ToString("MM/dd/yyyy") : string.Empty
            }).ToList();
        }

        /// <summary>
        /// Eligibility grid: the client's open invoices for one customer (active, unpaid, outside
        /// any charge-back, under an active approved assignment), optionally one invoice number,
        /// with the current ineligible reason also kept as the old one.
        /// </summary>
        public IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance(InvoiceEligibilityModel invoicesearch)
        {
            // The approved-assignment rule id used to filter assignments below.
            var assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);
            // Setup and ineligible code are left joins, so an invoice without them still appears
            // with a null ClientNo or reason name; a client with several setup rows yields one row
            // per setup for each invoice.
            var invoices = from invoice in Entities.Set<Invoice>().AsNoTracking()
                           join assignment in Entities.Set<Assignment>().AsNoTracking() on invoice.AssignmentId equals (int?)assignment.Id
                           join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                           join client in Entities.Set<ClientDetail>().AsNoTracking() on assignment.ClientId equals client.Id
                           join setup in Entities.Set<MasterClientSetup>().AsNoTracking() on client.Id equals setup.ClientId into setups
                           from setup in setups.DefaultIfEmpty()
                           join code in Entities.Set<IneligibleCode>().AsNoTracking() on invoice.InEligibleId equals (int?)code.Id into codes
                           from code in codes.DefaultIfEmpty()
                           where invoice.IsActive && !invoice.IsPaid && !invoice.IsChargeBack && invoice.ChargeBackId == null
                                 && assignment.IsActive && !assignment.IsArchive && assignment.WorkFlowRuleId == assignmentapprovedId
                                 && assignment.ClientId == invoicesearch.ClientId && invoice.CustomerId == invoicesearch.CustomerId
                           select new { invoice, assignment, customer, client, setup, code };
            // A non-empty invoice number keeps only invoices whose trimmed number equals it.
            if (!string.IsNullOrEmpty(invoicesearch.InvoiceNo))
            {
                invoices = invoices.Where(x => x.invoice.InvoiceNo.Trim() == invoicesearch.InvoiceNo.Trim());
            }

            // The projection runs in memory after ordering by invoice number; a missing ineligible
            // id is shown as 0 in both id fields.
            return invoices.OrderBy(x => x.invoice.InvoiceNo).AsEnumerable().Select(x => new InvoiceEligibilityListModel
            {
                Id = x.invoice.Id,
                AssignmentId = x.assignment.Id,
                ClientId = x.client.Id,
                ClientName = x.client.CompanyName,
                ClientNo = x.setup == null ? null : x.setup.ClientNo,
                CustomerId = x.customer.Id,
                CustomerName = x.customer.CustomerName,
                CustomerNo = x.customer.CustomerNo,
                InvoiceNo = x.invoice.InvoiceNo,
                PONumber = x.invoice.PONumber,
                InvoiceDate = x.invoice.InvoiceDate,
                IsEligible = x.invoice.IsEligible,
                IsEligibleName = x.invoice.IsEligible ? "Eligible" : "Ineligible",
                InEligiblityId = x.invoice.InEligibleId ?? 0,
                OldInEligiblityId = x.invoice.InEligibleId ?? 0,
                InEligiblityName = x.code == null ? null : x.code.IneligibleCodeName,
                GrossAmount = x.invoice.GrossAmount
            }).ToList();
        }

        /// <summary>
        /// Customers of the client that have an open invoice under an active approved assignment,
        /// each once, ordered by name.
        /// </summary>
        public IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int clientId)
        {
            // The approved-assignment rule id used to filter assignments below.
            var assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);
            // Customers must also be active themselves; Distinct on id and name in the database
            // leaves one entry per customer however many open invoices it has, and the id is sent
            // as text in value.
            return (from invoice in Entities.Set<Invoice>().AsNoTracking()
                    join assignment in Entities.Set<Assignment>().AsNoTracking() on invoice.AssignmentId equals (int?)assignment.Id
                    join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                    where invoice.IsActive && !invoice.IsPaid && !invoice.IsChargeBack && invoice.ChargeBackId == null
                          && assignment.IsActive && !assignment.IsArchive && assignment.WorkFlowRuleId == assignmentapprovedId
                          && assignment.ClientId == clientId && customer.IsActive
                    select new { customer.Id, customer.CustomerName }).Distinct()
                    .OrderBy(x => x.CustomerName).AsEnumerable()
                    .Select(x => new BaseLookup { text = x.CustomerName, value = x.Id.ToString() }).ToList();
        }

        /// <summary>
        /// Client and customer names of one invoice; null when the invoice is unknown.
        /// </summary>
        public InvoiceSearchModel getInvoiceDetails(int InvoiceId)
        {
            // The customer join is inner, so an invoice whose customer row is missing also gives
            // null; assignment and client are left joins, so a missing assignment or client still
            // gives a result with a null client name.
            return (from invoice in Entities.Set<Invoice>().AsNoTracking()
                    join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                    join assignment in Entities.Set<Assignment>().AsNoTracking() on invoice.AssignmentId equals (int?)assignment.Id into assignments
                    from assignment in assignments.DefaultIfEmpty()
                    join client in Entities.Set<ClientDetail>().AsNoTracking() on assignment.ClientId equals client.Id into clients
                    from client in clients.DefaultIfEmpty()
                    where invoice.Id == InvoiceId
                    select new InvoiceSearchModel { ClientName = client.CompanyName, CustomerName = customer.CustomerName }).FirstOrDefault();
        }
    }
}
