/*
 * Builds open-discount reports: a search result with optional lookups, a filtered invoice list,
 * and two export descriptors. The exports differ in file name, report definitions and parameters.
 * Both exports read rows through the same repository filter that GetInvoiceListOnFilter exposes.
 * Both follow one format rule: a null ReportType means Excel. Only null or the exact string
 * "Excel" picks the Excel layout, and any other value picks the PDF layout.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class OpenDiscount : IOpenDiscount
    {
        public IOpenDiscountRepository Repository { get; set; }
        public IClientDetail ClientDetail { get; set; }    
        public ICustomerDetail  CustomerDetail { get; set; }
        public IAccountExecutive AccountExecutive { get; set; }

        /// <summary>
        /// Four dependencies are injected. The client, customer and account executive services are
        /// used only to fill lookups.
        /// </summary>
        public OpenDiscount(IOpenDiscountRepository repository ,IClientDetail clientDetail , IAccountExecutive accountExecutive,ICustomerDetail customerDetail)
        {
            this.Repository = repository;
            this.ClientDetail = clientDetail;
            this.AccountExecutive = accountExecutive;
            this.CustomerDetail = customerDetail;

        }
        public ReportExportModel ExportOpenDiscountReport(OpenDiscountSearchModel search)
        {
            try
            {
                IEnumerable<OpenDiscountReportListModel> Result = new List<OpenDiscountReportListModel>();
                Result = Repository.GetInvoiceListOnFilter(search);

                List<ReportParametersModel> objcol = new List<ReportParametersModel>();
                // AsOfDate is optional. When it is null, the current date is used instead, so the
                // as-of parameter always has a value. Either way it is formatted MM/dd/yyyy.
                objcol.Add(new ReportParametersModel() { ParamaterName = "AsOfDate", Value = search.AsOfDate!=null? search.AsOfDate.Value.ToString("MM/dd/yyyy"): System.DateTimeOffset.Now.ToString("MM/dd/yyyy") });

                // ReportType "PDF" yields type PDF and rptOpenDiscountReport_PDF.rdlc. A null
                // ReportType yields Excel and rptOpenDiscountReport.rdlc. The page is 21in by
                // 8.5in, with 0.5in top and bottom margins and 1in side margins.
                return new ReportExportModel()
                {
                    FileName = "OpenDiscountReport",
                    ReportType = search.ReportType == null ? "Excel" : search.ReportType,
                    ReportData = Result,
                    DataSetName = "OpenDiscountDataset",
                    ReportName = search.ReportType == null  || search.ReportType == "Excel"? "rptOpenDiscountReport.rdlc" : "rptOpenDiscountReport_PDF.rdlc",
                    ReportParametersCollection= objcol,
                    DeviceInfo = "<DeviceInfo>" + "  <OutputFormat></OutputFormat>" +
                                                    "  <PageWidth>21in</PageWidth>" +
                                                    "  <PageHeight>8.5in</PageHeight>" +
                                                    "  <MarginTop>0.5in</MarginTop>" +
                                                    "  <MarginLeft>1in</MarginLeft>" +
                                                    "  <MarginRight>1in</MarginRight>" +
                                                    "  <MarginBottom>0.5in</MarginBottom>" +
                            "</DeviceInfo>"
                };
            }
            catch (Exception)
            {
                throw;
            }
        }

        public ResultModel GetOpenDiscountReport(OpenDiscountSearchModel model)
        {
            ResultModel result = new ResultModel();

            // The result object comes from the repository. When GetLookUps is false, it is
            // returned untouched.
            result = Repository.GetOpenDiscountReport(model);
            if (model.GetLookUps)
            {
                result.Lookups.Add("ClientNameList", ClientDetail.GetClientforLookup());
                // The customer lookup is limited to model.ClientId. The client and account
                // executive lookups take no filter.
                result.Lookups.Add("CustomerNameList", CustomerDetail.GetCustomerforLookup(model.ClientId));
                result.Lookups.Add("AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup());
            }
            return result;

        }

        /// <summary>
        /// Forwards the search model unchanged. The two exports call the same repository method
        /// directly.
        /// </summary>
        public IEnumerable<OpenDiscountReportListModel> GetInvoiceListOnFilter(OpenDiscountSearchModel model)
        {
            return Repository.GetInvoiceListOnFilter(model);
        }

        /// <summary>
        /// Uses the same rows and page layout as ExportOpenDiscountReport, but with the client
        /// report definitions and file name. It sets no report parameter collection, so no as-of
        /// date is passed.
        /// </summary>
        public ReportExportModel ExportOpenDiscountClientReport(OpenDiscountSearchModel search)
        {
            try
            {
                IEnumerable<OpenDiscountReportListModel> Result = new List<OpenDiscountReportListModel>();
                Result = Repository.GetInvoiceListOnFilter(search);
                
                return new ReportExportModel()
                {
                    FileName = "OpenDiscountInvoicesReport",
                    ReportType = search.ReportType == null ? "Excel" : search.ReportType,
                    ReportData = Result,
                    DataSetName = "OpenDiscountDataset",
                    ReportName = search.ReportType == null || search.ReportType == "Excel" ? "rptOpenDiscountClientReport.rdlc" : "rptOpenDiscountClientReport_PDF.rdlc",
                    DeviceInfo = "<DeviceInfo>" + "  <OutputFormat></OutputFormat>" +
                                                    "  <PageWidth>21in</PageWidth>" +
                                                    "  <PageHeight>8.5in</PageHeight>" +
                                                    "  <MarginTop>0.5in</MarginTop>" +
                                                    "  <MarginLeft>1in</MarginLeft>" +
                                                    "  <MarginRight>1in</MarginRight>" +
                                                    "  <MarginBottom>0.5in</MarginBottom>" +
                            "</DeviceInfo>"
                };
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
