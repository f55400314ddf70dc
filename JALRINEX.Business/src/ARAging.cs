/*
 * Serves the accounts-receivable aging screen in three ways. It builds the dropdown lookups,
 * gathers the client, customer and invoice detail for a search, and prepares the model a report
 * renderer needs to export the aging data. The enum-based lookups are built here, while the
 * account executive list and all row data come from the injected services. The detail queries
 * receive the search model unchanged. The export path first rewrites some of its fields in place,
 * so the caller's object is changed after ExportARAgingReport returns.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class ARAging:IARAging
    {
        public IAccountExecutive AccountExecutive { get; set; }
        public IARAgingReportRepository Repository { get; set; }


        public ARAging(IAccountExecutive accountExecutive, IARAgingReportRepository repository)
        {
            this.AccountExecutive = accountExecutive;
            this.Repository = repository;
        }

        /// <summary>
        /// Returns one ResultModel whose Lookups holds four named lists. The keys are the names the
        /// caller must use to read each list back.
        /// </summary>
        public ResultModel getARAgingLookUps()
        {
            ResultModel results = new ResultModel
            {
                Lookups =
                {
                    {"AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup()},
                    {"PastDueList", GetPastDueList()},
                    {"EligibilityList", GetEligibilityList()},
                    {"RecourseList", GetRecourseList()}
                }
            };
            return results;
        }

        public IEnumerable<BaseLookup> GetEligibilityList()
        {
            // The Select is deferred, so the lookup items are created each time the sequence is
            // enumerated. Each Eligibility member becomes one item with its description as text
            // and its underlying integer as a string value, so a member with value 2 gives "2".
            IEnumerable<BaseLookup> Eligibillity = Enum.GetValues(typeof(GlobalEnums.Eligibility)).Cast<GlobalEnums.Eligibility>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString(),
            });
            return Eligibillity;
        }
        public IEnumerable<BaseLookup> GetPastDueList()
        {
            // Unlike the other lists, both text and value are the description, so the value posted
            // back from this list is the description text rather than a number.
            IEnumerable<BaseLookup> PastDueList = Enum.GetValues(typeof(GlobalEnums.PastDueList)).Cast<GlobalEnums.PastDueList>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = x.GetDescription()
            });
            return PastDueList;
        }

        /// <summary>
        /// Runs three repository queries with the same search and stores each result under its own
        /// key. Datas is assigned a Dictionary first so the casts below succeed, and Add would
        /// throw if a key were repeated.
        /// </summary>
        public ResultModel getARAgingSummaryDetail(ARAgingSearchModel arAgingSearch)
        {
            ResultModel resultModel = new ResultModel();
            resultModel.Datas = new Dictionary<string, IEnumerable<object>>();
            ((Dictionary<string, IEnumerable<object>>)resultModel.Datas).Add("ARAgingClientList", Repository.getARAgingClientDetail(arAgingSearch));
            ((Dictionary<string, IEnumerable<object>>)resultModel.Datas).Add("CustomerList", Repository.getARAgingCustomerDetail(arAgingSearch));
            ((Dictionary<string, IEnumerable<object>>)resultModel.Datas).Add("InvoiceList", Repository.getARAgingInvoiceDetail(arAgingSearch));
            return resultModel;
        }

        public ReportExportModel ExportARAgingReport(ARAgingSearchModel search)
        {
            try
            {
                // Incoming filters may carry the literal text "null". The two text filters become
                // empty strings and PastDue becomes "0", while any other value, including a real
                // null, passes through unchanged.
                search.InvoiceNo = (search.InvoiceNo == "null") ? "" : search.InvoiceNo;
                search.PONumber = (search.PONumber == "null") ? "" : search.PONumber;
                search.PastDue = (search.PastDue == "null") ? "0" : search.PastDue;
                // A missing report type defaults to Excel, which also selects the Excel report
                // definition below; any other value picks the PDF definition.
                search.reportType = string.IsNullOrEmpty(search.reportType) ? "Excel" : search.reportType;

                List<ARAgingListModel> listModel = new List<ARAgingListModel>();
                listModel = Repository.getARAgingExportData(search).ToList();

                // The single report parameter is the as-of date as MM/dd/yyyy, falling back to the
                // current date when none was given; the slashes follow the current culture's date
                // separator.
                List<ReportParametersModel> reportParametersCollection = new List<ReportParametersModel> {  new ReportParametersModel
                    { ParamaterName = "AsOfDate", Value = search.AsofDate != null ? search.AsofDate.Value.ToString("MM/dd/yyyy") : DateTime.Now.ToString("MM/dd/yyyy") } };

                // The export model names the data set the report definition binds to. It carries
                // device settings for a 23 by 9 inch page with half-inch top and bottom and
                // one-inch side margins.
                ReportExportModel reportExportModel = new ReportExportModel
                {
                    FileName = "ARAgingReport",
                    ReportType = search.reportType == null ? "Excel" : search.reportType,
                    ReportData = listModel,
                    DataSetName = "dsARAgingReport",
                    ReportName = ((string.IsNullOrEmpty(search.reportType)) || (search.reportType == "Excel")) ? "rptARAgingReport.rdlc" : "rptARAgingReport_PDF.rdlc",
                    ReportParametersCollection = reportParametersCollection,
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
                return reportExportModel;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same shape as the eligibility list: the description is the text and the enum's integer,
        /// as a string, is the value.
        /// </summary>
        public IEnumerable<BaseLookup> GetRecourseList()
        {
            IEnumerable<BaseLookup> Recourse = Enum.GetValues(typeof(GlobalEnums.Recourse)).Cast<GlobalEnums.Recourse>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString(),
            });
            return Recourse;
        }

        

        
    }
}
