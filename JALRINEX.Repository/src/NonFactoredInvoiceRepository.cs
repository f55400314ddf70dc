/*
 * Builds non-factored invoice views for a client. The client's rows come from three list queries
 * that are combined and then narrowed by customer and paid date. The customer summary regroups
 * that filtered list per customer. A separate query supplies the client's active customers as a
 * lookup.
 */
namespace JALRINEX.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JALRINEX.Models;
    using AutoMapper;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;
    using System.Data;


    public partial class NonFactoredInvoiceRepository : EntityFrameworkRepository<Invoice, int>, INonFactoredInvoiceRepository
    {
        public DbContext Entities { get; set; }
        public NonFactoredInvoiceRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel nonfactor)
        {
            // Runs the full invoice filter first, then groups by customer Id and name. For
            // example, two rows for customer 5 with NonFactoredAmount 100 and null and
            // DiscountAmount 3 and 2 give a total of 100 and a discount of 5.
            return GetNonFactoredFilteredInvoiceList(nonfactor).GroupBy(invoice => new { invoice.CustomerId, invoice.CustomerName }, invoice => new { invoice.NonFactoredAmount, invoice.CustomerName, invoice.DiscountAmount })
              .Select(groupName => new NonFactoredInvoiceListModel()
              {
                  CustomerId = groupName.Key.CustomerId,
                  CustomerName = groupName.Key.CustomerName,
                  NonFactoredAmount = groupName.Sum(x => x.NonFactoredAmount ?? 0),
                  DiscountAmount = groupName.Sum(x => x.DiscountAmount),
              })
              .OrderBy(x=>x.CustomerName).ToList();
        }

        /// <summary>
        /// The client's rows are materialised into a list first, and each filter that applies then
        /// replaces that list with a narrower one.
        /// </summary>
        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel nonfactor)
        {

            // Union combines the client's non-factored, discount and invoice-discount lists before
            // any customer or date filter is applied.
            var factor = GetClientNonFactoredList(nonfactor.ClientId).Union(GetClientDiscountList(nonfactor.ClientId)).Union(GetClientInvoiceDiscountList(nonfactor.ClientId)).ToList();

            // A CustomerId of 0 means no customer filter, so rows for every customer of the client
            // are kept.
            if (nonfactor.CustomerId != 0)
            {
                factor = factor.Where(x => x.CustomerId == nonfactor.CustomerId).ToList();
            }

            // Paid-date bounds compare dates only and include both ends; either bound may be given
            // alone. Rows with no PaidDate are left out once a bound is set.
            if (nonfactor.Paid_FromDate.HasValue && nonfactor.Paid_ToDate.HasValue)
            {
                factor = factor.Where(x => x.PaidDate.HasValue && x.PaidDate.Value.Date >= nonfactor.Paid_FromDate.Value.Date && x.PaidDate.Value.Date <= nonfactor.Paid_ToDate.Value.Date).ToList();
            }
            else if (nonfactor.Paid_FromDate.HasValue)
            {
                factor = factor.Where(x => x.PaidDate.HasValue && x.PaidDate.Value.Date >= nonfactor.Paid_FromDate.Value.Date).ToList();
            }
            else if (nonfactor.Paid_ToDate.HasValue)
            {
                factor = factor.Where(x => x.PaidDate.HasValue && x.PaidDate.Value.Date <= nonfactor.Paid_ToDate.Value.Date).ToList();
            }

            // The result is always a materialised list, even when no filter was applied.
            return factor;
        }

        public IEnumerable<BaseLookupInt> GetCustomerNameList(int ClientId)
        {
            // Only relationship rows and customers that are both active are joined. Grouping on Id
            // and name collapses a customer linked to the client several times into a single
            // lookup entry. The name is trimmed after grouping, and the query stays deferred until
            // it is enumerated.
            return (from custclnt in Entities.Set<CustomerClientRelationship>().Where(x => x.IsActive == true)
                    join cust in Entities.Set<CustomerDetail>().Where(x => x.IsActive == true)
                    on custclnt.CustomerId equals cust.Id
                    where custclnt.ClientId == ClientId
                    select new { cust.Id, cust.CustomerName }
                   ).GroupBy(x => new { x.Id, x.CustomerName }).Select(g => new BaseLookupInt { text = g.Key.CustomerName.Trim(), value = g.Key.Id })
                    .OrderBy(x => x.text);
        }
    }
}
