/*
 * Reads paid invoices through Entity Framework for listings, per-customer totals and a
 * stored-procedure report. The constructor creates one context and shares it with the base
 * repository, so the LINQ queries and the procedure call run on the same instance.
 * GetPaidCustomerList delegates to GetPaidCustomerListOnFilter, which groups the rows returned by
 * GetPaidInvoiceListOnFilter. GetPaidInvoiceList is a separate, fixed 180-day listing, and
 * GetPaidCustomerNameList supplies customer lookup pairs for a client.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.Common;
using JALRINEX.Common;
using JALRINEX.Models;

#endregion

namespace JALRINEX.Repository
{
    #region PaidInvoiceRepository Class

    public class PaidInvoiceRepository : EntityFrameworkRepository<Invoice, int>, IPaidInvoiceRepository
    {
        #region Properties

        /// <summary>
        /// Context used by every LINQ query in this class.
        /// </summary>
        public DbContext Entities { get; set; } 

        #endregion

        #region Constructor

        public PaidInvoiceRepository()
        {
            Entities = new JALRINEXEntities();
            // Hands the same context to the base class, so its members work on the instance the
            // queries here use.
            DbContext = Entities;
        }

        #endregion    


        #region GetPaidCustomerNameList

        public IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId)
        {
            // Joins active client links to active customers for the client, then groups by id and
            // name so a customer linked more than once appears once. The last OrderBy sorts by the
            // trimmed name after grouping.
            return Entities.Set<CustomerClientRelationship>().Where(x => x.IsActive == true)
                        .Join(Entities.Set<CustomerDetail>().Where(x => x.IsActive == true), custclnt => custclnt.CustomerId, cust => cust.Id, (custclnt, cust) => new { custclnt, cust })
                        .Where(h => h.custclnt.ClientId == clientId)
                        .OrderBy(h => h.cust.CustomerName)
                        .GroupBy(h => new { h.cust.Id, h.cust.CustomerName })
                        .Select(g => new BaseLookupInt() { text = g.Key.CustomerName.Trim(), value = g.Key.Id }).OrderBy(x => x.text).ToList();
        }

        #endregion

        #region GetPaidInvoiceList

        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceList()
        {
            // The cutoff is 180 days before the local clock time and is applied to InvoiceDate,
            // not PaidDate. An invoice dated 200 days ago but paid yesterday is excluded.
            var resultdatalimit = DateTime.Now.AddDays(-180);

            // The inner join drops paid invoices whose assignment is inactive, archived or absent.
            return (from invoice in Entities.Set<Invoice>().Where(x => x.IsActive == true && x.IsPaid == true && x.PaidDate != null)
                                       join assignment in Entities.Set<Assignment>().Where(x => x.IsActive == true && x.IsArchive == false)
                                       on invoice.AssignmentId equals assignment.Id
                    where invoice.InvoiceDate >= resultdatalimit
                    select new PaidInvoiceModel()
                    { 
                        // PaymentType 2 maps to "Short Pay" and 1 to "Cash"; any other value gives
                        // an empty string. Null gross or paid amounts become 0.
                        InvoiceId = invoice.Id,
                        TransType = 13,
                        Type = invoice.PaymentType == 2 ? "Short Pay" : invoice.PaymentType == 1 ? "Cash" : "",
                        InvoiceDate = invoice.InvoiceDate,
                        GrossAmount = invoice.GrossAmount ?? 0,
                        PaidDate = invoice.PaidDate,
                        CollectedAmount = invoice.PaidAmount ?? 0,
                        InvoiceNo = invoice.InvoiceNo,
                        ClientId = assignment.ClientId,
                        CustomerId = invoice.CustomerId,
                        DocumentId = invoice.PaymentTypeId 
                    }).OrderByDescending(x=>x.InvoiceDate).ToList();
        }

        #endregion

        #region GetPaidInvoiceReportList

        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceReportList(PaidInvoiceModel paidmodel)
        {
            try
            {
                // Passes the current time with its offset as @DATE. ToList runs the procedure
                // before the method returns.
                return this.ExecuteStoredProcedure<PaidInvoiceModel>("EXEC [JALRINEX_SP_GetMonthlyPaidInvoiceReport] @DATE", new SqlParameter("DATE", DateTimeOffset.Now)).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Paid lists on filter

        /// <summary>
        /// Paid invoices of the client grouped per customer, with gross, collected and the
        /// deductions between them.
        /// </summary>
        public IEnumerable<PaidInvoiceModel> GetPaidCustomerList(int clientId)
        {
            // Only ClientId is set. The filter method skips the customer, invoice-number and date
            // filters when they are 0 or empty.
            return GetPaidCustomerListOnFilter(new PaidInvoiceModel { ClientId = clientId });
        }

        /// <summary>
        /// The filtered paid invoices grouped per customer, ordered by customer name.
        /// </summary>
        public IEnumerable<PaidInvoiceModel> GetPaidCustomerListOnFilter(PaidInvoiceModel model)
        {
            // Grouping and summing happen in memory on the returned list. For example, gross 100
            // and 50 with paid 90 and 50 give gross 150, collected 140 and deductions 10. Sorting
            // by name replaces the paid-date order.
            return GetPaidInvoiceListOnFilter(model)
                .GroupBy(x => new { x.ClientId, x.CustomerId, x.CustomerName })
                .Select(g => new PaidInvoiceModel
                {
                    ClientId = g.Key.ClientId,
                    CustomerId = g.Key.CustomerId,
                    CustomerName = g.Key.CustomerName,
                    GrossAmount = g.Sum(y => y.GrossAmount),
                    CollectedAmount = g.Sum(y => y.CollectedAmount),
                    InvoiceDeductions = g.Sum(y => y.InvoiceDeductions)
                }).OrderBy(x => x.CustomerName).ToList();
        }

        /// <summary>
        /// Paid invoices of the client under active, unarchived assignments, narrowed by customer
        /// (CustomerName_DDL, 0 = all), invoice number (contains) and the paid-date range
        /// (PaidDate_From/To, either may be empty; To covers its whole day). Newest paid first.
        /// </summary>
        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter(PaidInvoiceModel model)
        {
            // The query is only composed here; each later Where adds a condition to the SQL that
            // runs at ToList.
            var invoices = Entities.Set<Invoice>().Where(x => x.IsActive == true && x.IsPaid == true && x.PaidDate != null);
            // Zero or negative means all customers.
            if (model.CustomerName_DDL > 0)
            {
                invoices = invoices.Where(x => x.CustomerId == model.CustomerName_DDL);
            }
            if (!string.IsNullOrWhiteSpace(model.InvoiceNo_IF))
            {
                // The trimmed value goes into a local so the query captures it; Contains matches
                // it anywhere in InvoiceNo.
                var invoiceNo = model.InvoiceNo_IF.Trim();
                invoices = invoices.Where(x => x.InvoiceNo.Contains(invoiceNo));
            }
            DateTimeOffset paidFrom, paidTo;
            // An empty or unparsable string leaves that bound off. Parsing uses the current
            // culture, and a string without an offset takes the local one.
            if (DateTimeOffset.TryParse(model.PaidDate_From, out paidFrom))
            {
                invoices = invoices.Where(x => x.PaidDate >= paidFrom);
            }
            if (DateTimeOffset.TryParse(model.PaidDate_To, out paidTo))
            {
                // Moving the bound forward a day and comparing with < includes the whole To day. A
                // midnight value for day D admits payments up to the end of D. A value with a time
                // ends the window 24 hours after that time.
                paidTo = paidTo.AddDays(1);
                invoices = invoices.Where(x => x.PaidDate < paidTo);
            }

            // The int? cast matches the nullable AssignmentId, so invoices without an assignment
            // drop out. The customer join does not check IsActive, but an invoice with no customer
            // row is still dropped.
            return (from invoice in invoices
                    join assignment in Entities.Set<Assignment>().Where(x => x.IsActive == true && x.IsArchive == false && x.ClientId == model.ClientId)
                    on invoice.AssignmentId equals (int?)assignment.Id
                    join customer in Entities.Set<CustomerDetail>() on invoice.CustomerId equals customer.Id
                    orderby invoice.PaidDate descending
                    select new
                    {
                        // Only these columns are read in SQL. AsEnumerable makes the model,
                        // including InvoiceDeductions, build in memory; gross 100 with a null paid
                        // amount gives deductions 100.
                        invoice.Id, invoice.PaymentType, invoice.InvoiceDate, invoice.GrossAmount, invoice.PaidDate, invoice.PaidAmount,
                        invoice.InvoiceNo, invoice.PONumber, invoice.CustomerId, invoice.PaymentTypeId, customer.CustomerName,
                        assignment.ClientId, AssignmentId = assignment.Id, assignment.AssignmentNumber, assignment.AssignmentDate
                    }).AsEnumerable()
                    .Select(x => new PaidInvoiceModel
                    {
                        // Same row shape as GetPaidInvoiceList.
                        InvoiceId = x.Id,
                        TransType = 13,
                        Type = x.PaymentType == 2 ? "Short Pay" : x.PaymentType == 1 ? "Cash" : "",
                        InvoiceDate = x.InvoiceDate,
                        GrossAmount = x.GrossAmount ?? 0,
                        PaidDate = x.PaidDate,
                        CollectedAmount = x.PaidAmount ?? 0,
                        InvoiceDeductions = (x.GrossAmount ?? 0) - (x.PaidAmount ?? 0),
                        InvoiceNo = x.InvoiceNo,
                        PONo = x.PONumber,
                        ClientId = x.ClientId,
                        CustomerId = x.CustomerId,
                        CustomerName = x.CustomerName,
                        AssignmentId = x.AssignmentId,
                        AssignmentNumber = x.AssignmentNumber,
                        AssignmentPostingDate = x.AssignmentDate,
                        DocumentId = x.PaymentTypeId
                    }).ToList();
        }

        #endregion
    }

    #endregion
}
