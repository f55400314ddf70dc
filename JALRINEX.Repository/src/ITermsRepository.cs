/*
 * Int-keyed Terms repository that adds save, a list, a nullable discount per term and a bool name
 * check. It also gives invoice lists and invoice number lookups for a client and customer.
 */
using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    public interface ITermsRepository : IRepository<Terms, int>
    {
        int Save(Terms terms);
        IEnumerable<Terms> GetTermsList();
        decimal? GetDiscountForTerm(int TermId);

        bool GetTermsByName(int id, string TermsName);

        /// <summary>
        /// invoiceNo is optional, so a caller may pass only the client and customer ids.
        /// </summary>
        IEnumerable<TermChangeListModel> GetInvoiceforTermChanges(int clientId, int customerId, string invoiceNo = "");

        IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId);
    }
}
