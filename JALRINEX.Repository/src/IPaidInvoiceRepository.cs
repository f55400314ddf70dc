/*
 * Extends the int-keyed Invoice repository with paid invoice views. For one client it gives a
 * customer name lookup and a customer list, and it also gives an unfiltered invoice list, customer
 * and invoice lists filtered by a PaidInvoiceModel, and a report list that uses the same model as
 * its filter.
 */
using JALRINEX.Models;
using System.Collections.Generic;


namespace JALRINEX.Repository
{
    public interface IPaidInvoiceRepository : IRepository<Invoice, int>
    {
        IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId);
        IEnumerable<PaidInvoiceModel> GetPaidCustomerList(int clientId);
        IEnumerable<PaidInvoiceModel> GetPaidInvoiceList();
        IEnumerable<PaidInvoiceModel> GetPaidCustomerListOnFilter(PaidInvoiceModel model);
        IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter(PaidInvoiceModel model);
        IEnumerable<PaidInvoiceModel> GetPaidInvoiceReportList(PaidInvoiceModel paidmodel);
    }
}
