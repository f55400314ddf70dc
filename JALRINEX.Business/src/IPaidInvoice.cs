/*
 * Declares paid invoice queries at three levels: customer names and lists for one client id, an
 * unfiltered invoice list, and customer or invoice lists filtered by a PaidInvoiceModel, which
 * also drives the export.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface IPaidInvoice
    {
        IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId);
        IEnumerable<PaidInvoiceModel> GetPaidCustomerList(int clientId);

        IEnumerable<PaidInvoiceModel> GetPaidInvoiceList();
        IEnumerable<PaidInvoiceModel> GetCustomerListOnFilter(PaidInvoiceModel model);

        IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter(PaidInvoiceModel model);

        ReportExportModel ExportPaidInvoiceReport(PaidInvoiceModel invoicemodel);

    }
}
