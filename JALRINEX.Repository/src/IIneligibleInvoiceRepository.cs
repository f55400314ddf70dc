/*
 * Declares ineligible invoice and client aging queries over Invoice records: per-client customer
 * names, filtered invoice and aging lists, and two report builders returning ResultModel.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using System;

namespace JALRINEX.Repository
{
    public interface IIneligibleInvoiceRepository : IRepository<Invoice, int>
    {
        IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId);
        IEnumerable<IneligibleInvoiceListModel> GetInvoiceListOnFilter(IneligibleInvoiceReportModel model);
        IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel ClientAging);
        IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel model);
        /// <summary>
        /// These two take a client id and an as-of DateTimeOffset, so the aging date carries its
        /// UTC offset rather than being a plain DateTime.
        /// </summary>
        IEnumerable<ClientAgingListModel> GetCustomerList(int clientId, DateTimeOffset asOfDate);
        IEnumerable<ClientAgingListModel> GetInvoiceList(int clientId, DateTimeOffset asOfDate);
        ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel model);
        ResultModel GetIneligbleInoviceReportforClient(IneligibleInvoiceReportModel model);
    }
}
