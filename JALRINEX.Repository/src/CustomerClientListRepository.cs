/*
 * Reads customer-client relationships: a search list from a stored procedure narrowed in memory,
 * customer dropdown lookups for a client, and the customer and client details used for order
 * submission. The constructor builds one context and gives it to both Entities and the inherited
 * DbContext, so set queries here and the inherited ExecuteStoredProcedure calls use the same
 * context. GetUnPaidCustomerLookupforClient calls GetCustomerLookupforClient and keeps only
 * customers found among unpaid invoice customer ids.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    public class CustomerClientListRepository : EntityFrameworkRepository<CustomerClientRelationship, int>, ICustomerClientListRepository

    {
        public DbContext Entities { get; set; }
        public CustomerClientListRepository()
        {
            Entities = new JALRINEXEntities();
            // The same instance goes to the inherited property so stored-procedure calls and
            // Entities.Set queries share one context.
            DbContext = Entities;
        }
        public IEnumerable<CustomerClientListModel> GetCustomerClientFilteredList(CustomerClientSearchModel custsearch)
        {
            // The procedure is passed a one-element array whose element is null, and ToList loads
            // every row, so all the filters below run in memory over the whole result. For
            // Refractored and CreditInsured, -1 means no filter, 0 means false and any other value
            // means true, so a value of 2 keeps only rows where the flag is true.
            IEnumerable<CustomerClientListModel> list = ExecuteStoredProcedure<CustomerClientListModel>("JALRINEX_SP_GetCustomerClientList", new object[1]).ToList();
            if (custsearch.Refractored != -1)
            {
                list = list.Where(x => x.Refactored == (custsearch.Refractored == 0 ? false : true));
            }
            if (custsearch.CreditInsured != -1)
            {
                list = list.Where(x => x.CreditInsured == (custsearch.CreditInsured == 0 ? false : true));
            }
            // Both 0 and -1 mean no client filter.
            if (custsearch.ClientId != 0 && custsearch.ClientId != -1)
            {
                list = list.Where(x => x.ClientId == custsearch.ClientId);
            }

            // CustomerId arrives as a string, and the text "null", a real null and "0" all skip
            // the filter. The conversion sits inside the lambda, so it runs for each row when the
            // list is enumerated.
            if (custsearch.CustomerId != "null" && custsearch.CustomerId != null && custsearch.CustomerId != "0")
            {
                list = list.Where(x=>x.CustomerId == Convert.ToInt32(custsearch.CustomerId));
            }

            if (!string.IsNullOrEmpty(custsearch.CustomerNo) && custsearch.CustomerNo != "null")
            {
                // This is a substring match on trimmed values, so a search for 12 keeps customer
                // numbers such as 0123.
                list = list.Where(x => x.CustomerNo.Trim().Contains(custsearch.CustomerNo.Trim()));
            }
            if (!string.IsNullOrEmpty(custsearch.RefactorNumber) && custsearch.RefactorNumber != "null")
            {
                // Unlike the customer number, this filter needs an exact match after trimming, and
                // rows with no RefractorDebtor are dropped.
                list = list.Where(x => x.RefractorDebtor != null && x.RefractorDebtor.Trim().Equals(custsearch.RefactorNumber.Trim()));
            }

            // The Where calls are deferred, so the filters run when the caller enumerates the
            // result.
            return list;
        }
        public IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int clientId)
        {
            // Grouping the active relationships by CustomerId keeps one row per customer, so a
            // customer linked to the client more than once appears only once in the lookup.
            var results = Entities.Set<CustomerClientRelationship>().Where(x => x.IsActive == true && x.ClientId == clientId).GroupBy(x => x.CustomerId).Select(g => g.FirstOrDefault(x => x.IsActive == true && x.ClientId == clientId));
            // Only active, non-DBA customers that already have a customer number can appear.
            var listofcustomers = Entities.Set<CustomerDetail>().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null);
            // The query stays deferred, so it runs against the context when enumerated. The last
            // OrderBy sorts on the trimmed name, which is the order the caller sees.
            var customers = results.Join(listofcustomers, custclnt => custclnt.CustomerId, cust => cust.Id, (custclnt, cust) => new { custclnt, cust }).OrderBy(x => x.cust.CustomerName).Select(x => new BaseLookupInt() { text = x.cust.CustomerName.Trim(), value = x.cust.Id }).OrderBy(x => x.text);
            return customers;
        }
        public CustomerInfoModel GetCustomerClientInfoforOrderSubmission(int clientId, int customerId)
        {
            var param1 = new SqlParameter("ClientId", clientId);
            var param2 = new SqlParameter("CustomerId", customerId);
            // The SQL text binds the parameters by name, and FirstOrDefault returns null when the
            // procedure yields no row.
            return ExecuteStoredProcedure<CustomerInfoModel>("EXEC JALRINEX_SP_GetCustomerClientDetails @ClientId, @CustomerId", param1, param2).FirstOrDefault();
            
        }

        /// <summary>
        /// The client's customers as GetCustomerLookupforClient lists them, limited to those with
        /// an active unpaid invoice under one of the client's active assignments.
        /// </summary>
        public IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int clientId)
        {
            // Comparing against (int?)assignment.Id matches the nullable AssignmentId, so invoices
            // with no assignment drop out. The distinct ids are loaded into a list so that the
            // Contains call below runs in memory.
            var unpaidCustomerIds = (from invoice in Entities.Set<Invoice>()
                                     join assignment in Entities.Set<Assignment>() on invoice.AssignmentId equals (int?)assignment.Id
                                     where invoice.IsActive && !invoice.IsPaid && assignment.IsActive && assignment.ClientId == clientId
                                     select invoice.CustomerId).Distinct().ToList();
            // The lookup query runs here and is then narrowed in memory; a customer with unpaid
            // invoices but no active relationship to the client does not appear.
            return GetCustomerLookupforClient(clientId).Where(x => unpaidCustomerIds.Contains(x.value)).ToList();
        }
    }
}
