/*
 * Declares the invoice data contract for Invoice records keyed by int: single and bulk saves,
 * deletion, cash application lookups, eligibility and charge-back updates, term changes and
 * invoice searches. Bulk members take sequences and return int results, while void members such as
 * SavePaidAmount change state from a passed model.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using System.Linq;

namespace JALRINEX.Repository
{
    public interface IInvoiceRepository : IRepository<Invoice, int>
    {
        int Save(Invoice inv);
        int Save(IEnumerable<Invoice> invoices);
        int DeleteInvoice(int InvoiceId);
        /// <summary>
        /// keepcontext has no default here and must be passed, unlike keepContext on the contingent
        /// liability approval.
        /// </summary>
        void SetInvoicesAsInactiveForAssignments(DeleteBaseModel assId, bool keepcontext);
        /// <summary>
        /// invoiceId is optional and defaults to an empty string, so callers may pass only the
        /// client and customer ids.
        /// </summary>
        IEnumerable<ClientCashInvoiceModel> GetInvoiceforCashApplication(int clientId, int customerId, string invoiceId = "");
        void SavePaidAmount(ClientCashInvoiceLiteModel model);
        bool IsInvoiceNoPresent(int id, string invno, int clientId);
        IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance(InvoiceEligibilityModel invoicesearch);
        IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int clientId);
        IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId);
        /// <summary>
        /// Returns IQueryable, so a caller's further filtering composes onto the query before it
        /// runs.
        /// </summary>
        IQueryable<InvoiceLookup> getInvoiceLookup(string name);
        InvoiceSearchModel getInvoiceDetails(int InvoiceId);

        int BulkInvoiceEligibilityUpdate(IEnumerable<ClientEligibility> clientInvoies);
        int BulkInvoiceChargeBacksUpdate(IEnumerable<Invoice> clientInvoies, int id);
        void IncludeSumForChargeBackInvoices(List<ChargeBackApproveModel> chargebacks);
        List<int> getAllInvoicesIDListforChargeBack(int chargeBackId);
        int DeleteClientChargeBackInvoices(ChargeBackApproveDeleteModel chargeback);
        /// <summary>
        /// Takes the selected charge-back list and a user id, not the delete model used by
        /// DeleteClientChargeBackInvoices.
        /// </summary>
        int DeleteNonSelectedClientChargeBackInvoices(List<ChargeBackApprovalSelectedListModel> chargeBackInvoicesId, int userid);
        int SaveTermChangeInvoices(TermChangeApprovalListModel term);
    }
}
