/*
 * Declares ineligible invoice and client aging queries: a customer name lookup per client, report
 * data and exports that take IneligibleInvoiceReportModel, and aging lists returned as
 * ClientAgingListModel, either per client and as-of date or by a ClientAgingModel filter.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface IIneligibleInvoice
    {
        IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId);

        /// <summary>
        /// export ineligible invoice Report 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        ReportExportModel ExportIneligbleInoviceReport(IneligibleInvoiceReportModel search);

        /// <summary>
        /// Client variant of the export above; it takes the same search model.
        /// </summary>
        ReportExportModel ExportIneligbleInoviceReportClient(IneligibleInvoiceReportModel search);

        ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel model);

        IEnumerable<IneligibleInvoiceListModel> GetInvoiceListOnFilter(IneligibleInvoiceReportModel model);

        /// <summary>
        /// The as-of date is a DateTimeOffset, so it carries its UTC offset with it.
        /// </summary>
        IEnumerable<ClientAgingListModel> GetCustomerList(int clientId, DateTimeOffset asOfDate);

        IEnumerable<ClientAgingListModel> GetInvoiceList(int clientId, DateTimeOffset asOfDate);

        IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel model);

        IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel model);

        /// <summary>
        /// Client variant of GetIneligbleInoviceReport, with the same search model and ResultModel
        /// wrapper.
        /// </summary>
        ResultModel GetIneligbleInoviceReportforClient(IneligibleInvoiceReportModel model);


    }
}
