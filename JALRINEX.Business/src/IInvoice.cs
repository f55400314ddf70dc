/*
 * Declares invoice operations: an eligibility list filtered by a search model, customer and
 * invoice number lookups narrowed by client and customer ids, a name lookup, details by invoice
 * id, insert and delete.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IInvoice
    {
        IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance(InvoiceEligibilityModel invoicesearch);

        IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int clientid);

        IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId);

        IEnumerable<InvoiceLookup> getInvoiceLookup(string name);

        InvoiceSearchModel getInvoiceDetails(int InvoiceId);

        ResponseModel InsertInvoice(InvoiceModel inv);

        ResponseModel DeleteInvoice(int InvoiceId);
    }
}
