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

        public DbContext Entities { get; set; } 

        #endregion

        #region Constructor

        public PaidInvoiceRepository()
        {
            Entities = new JALRINEXEntities();
            // The base class and the queries here share one context instance.
            DbContext = Entities;
        }

        #endregion    


        #region GetPaidCustomerNameList

        public IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId)
        {
            // Grouping on Id and name makes a customer linked to the client through several active
            // relationships appear once. The grouping does not keep the earlier order, so the list
            // is sorted again by the trimmed name.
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
            // The cutoff is 180 days before the current local time, time of day included. It is
            // compared with InvoiceDate, not PaidDate.
            var resultdatalimit = DateTime.Now.AddDays(-180);

            // The inner join drops paid invoices whose assignment is inactive or archived, or
            // missing.
            return (from invoice in Entities.Set<Invoice>().Where(x => x.IsActive == true && x.IsPaid == true && x.PaidDate != null)
                                       join assignment in Entities.Set<Assignment>().Where(x => x.IsActive == true && x.IsArchive == false)
                                       on invoice.AssignmentId equals assignment.Id
                    where invoice.InvoiceDate >= resultdatalimit
                    select new PaidInvoiceModel()
                    { 
                        // Every row gets TransType 13. PaymentType 2 maps to "Short Pay", 1 to
                        // "Cash", and any other value to an empty string. Null amounts become 0.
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
                // The procedure receives the current DateTimeOffset as @DATE.
                return this.ExecuteStoredProcedure<PaidInvoiceModel>("EXEC [JALRINEX_SP_GetMonthlyPaidInvoiceReport] @DATE", new SqlParameter("DATE", DateTimeOffset.Now)).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

    }

    #endregion
}
