/*
 * Serves the invoice-date aging report. It builds the screen lookups from the account-executive
 * and client services and from two enums. It returns client, customer and invoice lists for a
 * search, each fetched separately and materialized. For export, it normalizes the search's text
 * fields, fetches the export rows, and returns an RDLC description with an AsOfDate parameter and
 * an Excel or PDF template.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class InvoiceDateAging : IInvoiceDateAging
    {
        public IAccountExecutive AccountExecutive { get; set; }
        public IClientDetail ClientDetail { get; set; }

        public IInvoiceDateAgingRepository Repository { get; set; }
        public InvoiceDateAging(IAccountExecutive accountExecutive, IInvoiceDateAgingRepository repository, IClientDetail clientDetail)
        {
            this.AccountExecutive = accountExecutive;
            this.Repository = repository;
            this.ClientDetail = clientDetail;
        }
        /// <summary>
        /// Four lookups are gathered: account executives and clients come from their services,
        /// while past-due and eligibility come from enums in the methods below.
        /// </summary>
        public ResultModel getInvoiceDateAgingLookUps()
        {
            return new ResultModel()
            {
                Lookups =
                {
                    {"AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup()},
                    {"PastDueList", GetPastDueList()},
                    {"EligibilityList",GetEligibilityList()},
                    {"ClientList",ClientDetail.GetClientforLookup()}
                }
            };
        }

        public IEnumerable<BaseLookup> GetEligibilityList()
        {
            // Eligibility lookup: the text is each member's description and the value is its
            // integer as a string.
            return Enum.GetValues(typeof(GlobalEnums.Eligibility)).Cast<GlobalEnums.Eligibility>().Select(x => new BaseLookup { text = x.GetDescription(), value = Convert.ToInt32(x).ToString() });
        }

        public IEnumerable<BaseLookup> GetPastDueList()
        {
            // Past-due lookup: both text and value are the member's description, so the value sent
            // back from the screen is that text, not a number.
            return Enum.GetValues(typeof(GlobalEnums.PastDueList)).Cast<GlobalEnums.PastDueList>().Select(x => new BaseLookup { text = x.GetDescription(), value = x.GetDescription() });
        }

        public ResultModel getInvoiceDateAgingSummaryDetail(InvoiceDateAgingSearchModel arAgingSearch)
        {
            ResultModel _resultModel = new ResultModel();
            _resultModel.Datas = new Dictionary<string, IEnumerable<object>>();
            // Each list is materialized with ToList so the three repository queries run here, in
            // order, and are stored under fixed keys.
            _resultModel.Datas.Add("InvoiceDateAgingClientList", Repository.getInvoiceDateAgingClientDetail(arAgingSearch).ToList());
            _resultModel.Datas.Add("CustomerList", Repository.getInvoiceDateAgingCustomerDetail(arAgingSearch).ToList());
            _resultModel.Datas.Add("InvoiceList", Repository.getInvoiceDateAgingInvoiceDetail(arAgingSearch).ToList());
            return _resultModel;
        }

        /// <summary>
        /// To Call the Rdlc Call
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public ReportExportModel ExportInvoiceDateAgingReport(InvoiceDateAgingSearchModel search)
        {
            try
            {
                // The literal text "null" is normalized: invoice and PO numbers become empty and
                // past-due and customer become "0"; an actual null value is left unchanged.
                search.InvoiceNo = search.InvoiceNo == "null" ? "" : search.InvoiceNo;
                search.PONumber = search.PONumber == "null" ? "" : search.PONumber;
                search.PastDue = search.PastDue == "null" ? "0" : search.PastDue;
                search.CustomerId = search.CustomerId == "null" ? "0" : search.CustomerId;
                // After this line, reportType is never null or empty, so the checks below choose
                // Excel unless another type was given.
                search.reportType = string.IsNullOrEmpty(search.reportType) ? "Excel" : search.reportType;

                var ResultRecord = new List<ARAgingListModel>();
                // The export rows come from their own repository query, separate from the three
                // on-screen lists.
                ResultRecord = Repository.getInvoiceDateAgingExportData(search).ToList();

                List<ReportParametersModel> ReportParametersModel = new List<ReportParametersModel>()
                {
                    new ReportParametersModel()
                    {
                        // AsOfDate is formatted as month/day/four-digit year, and the current time
                        // is used when the search has none.
                        ParamaterName = "AsOfDate",
                        Value = search.AsofDate != null ? search.AsofDate.Value.ToString("MM/dd/yyyy") : DateTimeOffset.Now.ToString("MM/dd/yyyy")
                    }
                };


                // An exact "Excel" value uses rptInvoiceDateAgingReport.rdlc, and any other type,
                // for example PDF, uses the _PDF template. The page is 23 inches wide and 9 inches
                // high.
                return new ReportExportModel()
                {
                    FileName = "InvoiceDateAgingReport",
                    ReportType = search.reportType == null ? "Excel" : search.reportType,
                    ReportData = ResultRecord,
                    DataSetName = "dsARAgingReport",
                    ReportName = string.IsNullOrEmpty(search.reportType) || search.reportType == "Excel" ? "rptInvoiceDateAgingReport.rdlc" : "rptInvoiceDateAgingReport_PDF.rdlc",
                    ReportParametersCollection = ReportParametersModel,
                    DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>23in</PageWidth>" +
                                "  <PageHeight>9in</PageHeight>" +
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
