/*
 * Serves ineligible-invoice and client-aging data, mostly by passing filters straight to the
 * injected repository. The two export methods load the filtered invoices and wrap them with an
 * as-of-date parameter, page settings and the name of an RDLC layout, picking the Excel or PDF
 * layout from the requested report type. The client variant differs only in the layout names. The
 * two report getters fetch a ResultModel and, when asked, add lookup lists for clients or
 * customers, account executives and reason codes; the reason codes merge stored ineligible codes
 * with the IneligibleReasonCode enum.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace JALRINEX.Business
{
    public class IneligibleInvoice : BaseBusiness, IIneligibleInvoice
    {
        public IIneligibleInvoiceRepository Repository { get; set; }
        public IClientDetail ClientDetail { get; set; }
        public IAccountExecutive AccountExecutive { get; set; }
        public IIneligibleCode IneligibleCode { get; set; }

        public IneligibleInvoice(IIneligibleInvoiceRepository repository, IClientDetail clientDetail, IAccountExecutive accountExecutive, IIneligibleCode ineligibleCode)
        {
            Repository = repository;
            ClientDetail = clientDetail;
            AccountExecutive = accountExecutive;
            IneligibleCode = ineligibleCode;
        }

        public IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId)
        {
            return Repository.GetCustomerNameList(clientId);
        }

        /// <summary>
        /// Builds everything a report renderer needs but renders nothing. ToList runs the
        /// repository query here, so the caller receives data that is already materialised.
        /// </summary>
        public ReportExportModel ExportIneligbleInoviceReport(IneligibleInvoiceReportModel search)
        {
            try
            {
                List<IneligibleInvoiceListModel> lstIneligibleInvoice = new List<IneligibleInvoiceListModel>();
                lstIneligibleInvoice = Repository.GetInvoiceListOnFilter(search).ToList();
                List<ReportParametersModel> lstReportParameters = new List<ReportParametersModel>();
                // A missing as-of date falls back to today, and both are formatted as MM/dd/yyyy,
                // so the report always gets a date parameter.
                lstReportParameters.Add(new ReportParametersModel() { ParamaterName = "AsOfDate", Value = search.AsofDate == null ? DateTimeOffset.Now.ToString("MM/dd/yyyy") : search.AsofDate.Value.ToString("MM/dd/yyyy") });
                ReportExportModel objReportExportModel = new ReportExportModel();
                objReportExportModel.FileName = "IneligibleInvoiceReport";
                objReportExportModel.ReportType = search.ReportType == null ? "Excel" : search.ReportType;
                objReportExportModel.ReportData = lstIneligibleInvoice;
                objReportExportModel.DataSetName = "dsIneligibleInvoiceReport";
                // Only null or exactly "Excel" selects the Excel layout. Any other value, such as
                // "PDF" or "excel" in a different case, selects the _PDF layout, while ReportType
                // keeps the value as given.
                objReportExportModel.ReportName = search.ReportType == null || search.ReportType == "Excel" ? "rptIneligibleInvoiceReport.rdlc" : "rptIneligibleInvoiceReport_PDF.rdlc";
                objReportExportModel.ReportParametersCollection = lstReportParameters;
                // Sets a landscape page of 21 by 8.5 inches with half-inch top and bottom margins
                // and one-inch side margins; OutputFormat is left empty.
                objReportExportModel.DeviceInfo = "<DeviceInfo>" +
                        "  <OutputFormat></OutputFormat>" +
                        "  <PageWidth>21in</PageWidth>" +
                        "  <PageHeight>8.5in</PageHeight>" +
                        "  <MarginTop>0.5in</MarginTop>" +
                        "  <MarginLeft>1in</MarginLeft>" +
                        "  <MarginRight>1in</MarginRight>" +
                        "  <MarginBottom>0.5in</MarginBottom>" +
                        "</DeviceInfo>";
                return objReportExportModel;

            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the repository failure unchanged.
                throw;
            }

        }

        /// <summary>
        /// Works like ExportIneligbleInoviceReport except that it names the Client versions of the
        /// two layouts.
        /// </summary>
        public ReportExportModel ExportIneligbleInoviceReportClient(IneligibleInvoiceReportModel search)
        {
            try
            {
                List<IneligibleInvoiceListModel> lstIneligibleInvoice = new List<IneligibleInvoiceListModel>();
                lstIneligibleInvoice = Repository.GetInvoiceListOnFilter(search).ToList();
                List<ReportParametersModel> lstReportParameters = new List<ReportParametersModel>();
                lstReportParameters.Add(new ReportParametersModel() { ParamaterName = "AsOfDate", Value = search.AsofDate == null ? DateTimeOffset.Now.ToString("MM/dd/yyyy") : search.AsofDate.Value.ToString("MM/dd/yyyy") });
                ReportExportModel objReportExportModel = new ReportExportModel();
                objReportExportModel.FileName = "IneligibleInvoiceReport";
                objReportExportModel.ReportType = search.ReportType == null ? "Excel" : search.ReportType;
                objReportExportModel.ReportData = lstIneligibleInvoice;
                objReportExportModel.DataSetName = "dsIneligibleInvoiceReport";
                objReportExportModel.ReportName = search.ReportType == null || search.ReportType == "Excel" ? "rptIneligibleInvoiceReportClient.rdlc" : "rptIneligibleInvoiceReport_PDFClient.rdlc";
                objReportExportModel.ReportParametersCollection = lstReportParameters;
                objReportExportModel.DeviceInfo = "<DeviceInfo>" +
                        "  <OutputFormat></OutputFormat>" +
                        "  <PageWidth>21in</PageWidth>" +
                        "  <PageHeight>8.5in</PageHeight>" +
                        "  <MarginTop>0.5in</MarginTop>" +
                        "  <MarginLeft>1in</MarginLeft>" +
                        "  <MarginRight>1in</MarginRight>" +
                        "  <MarginBottom>0.5in</MarginBottom>" +
                        "</DeviceInfo>";
                return objReportExportModel;

            }
            catch (Exception ex)
            {
                throw;
            }

        }

        public ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel model)
        {
            ResultModel obResultModel = Repository.GetIneligbleInoviceReport(model);
            // Lookups are added only when the request sets this flag; otherwise the result carries
            // just what the repository returned.
            if (model.getLookUps)
            {
                obResultModel.Lookups.Add("ClientNameList", ClientDetail.GetClientforLookup());
                obResultModel.Lookups.Add("AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup());
                obResultModel.Lookups.Add("ReasonCode", GetReadonCode());
            }
            return obResultModel;
        }

        public ResultModel GetIneligbleInoviceReportforClient(IneligibleInvoiceReportModel model)
        {
            ResultModel obResultModel = Repository.GetIneligbleInoviceReportforClient(model);
            if (model.getLookUps)
            {
                // Customer names come as integer-valued lookups and are turned into BaseLookup
                // with the value as a string, matching the shape of the other lists.
                obResultModel.Lookups.Add("CustomerNameList", Repository.GetCustomerNameList(model.ClientId).Select(x => new BaseLookup { text = x.text, value = x.value.ToString() }));
                obResultModel.Lookups.Add("AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup());
                obResultModel.Lookups.Add("ReasonCode", GetReadonCode());
            }
            return obResultModel;
        }
        /// <summary>
        /// Stored codes use their text as both text and value, while enum entries use the
        /// description as text and the member name as value. Union keeps the stored codes first and
        /// drops any later item equal to an earlier one under BaseLookup's equality. The projection
        /// and merge are deferred, so they run when the lookup is enumerated, not when it is added.
        /// </summary>
        private IEnumerable<BaseLookup> GetReadonCode()
        {
            return IneligibleCode.GetIneligibleCodeLookup().Select(ineligible => new BaseLookup { text = ineligible.text, value = ineligible.text }).Union(
                         Enum.GetValues(typeof(GlobalEnums.IneligibleReasonCode))
                        .Cast<GlobalEnums.IneligibleReasonCode>().Select(
                                        x => new BaseLookup
                                        {
                                            text = x.GetDescription(),
                                            value = x.ToString()
                                        }));
        }
        public IEnumerable<IneligibleInvoiceListModel> GetInvoiceListOnFilter(IneligibleInvoiceReportModel model)
        {
            return Repository.GetInvoiceListOnFilter(model);
        }

        public IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel model)
        {
            return Repository.GetClientAgingListOnFilter(model);
        }

        public IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel model)
        {
            return Repository.GetInvoiceListOnClientAgingFilter(model);
        }

        public IEnumerable<ClientAgingListModel> GetCustomerList(int clientId, DateTimeOffset asOfDate)
        {
            return Repository.GetCustomerList(clientId, asOfDate);
        }

        public IEnumerable<ClientAgingListModel> GetInvoiceList(int clientId, DateTimeOffset asOfDate)
        {
            return Repository.GetInvoiceList(clientId, asOfDate);
        }
    }
}
