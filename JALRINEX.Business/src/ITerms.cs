/*
 * Declares terms maintenance and queries: save and list terms, a nullable discount per term id,
 * and invoice reads and invoice number lookups for a client and customer pair.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ITerms
    {
        ResponseModel Save(TermsModel Terms);
        IEnumerable<TermsModel> GetTermsList();
        decimal? GetDiscountForTerm(int TermId);
        IEnumerable<BaseLookup> GetTermsListForLookup();
        IEnumerable<TermChangeListModel> GetInvoiceforTermChanges(int clientId, int customerId,string invoiceNo="");
        IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId);
    }
}
