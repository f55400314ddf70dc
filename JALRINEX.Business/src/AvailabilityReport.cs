/*
 * Serves the availability report: on-screen summary and detail data, client and account-executive
 * lookups, and an RDLC export description. The on-screen path stores each repository result under
 * a fixed key in a ResultModel and adds the lookups only on request. The export path fetches
 * filtered rows, adds an AsOfDate parameter, and chooses an Excel or PDF template from the
 * requested report type.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Linq;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    /// <summary>
    /// AvailabilityReport Business class
    /// </summary>
    public class AvailabilityReportBusiness : IAvailabilityReport
    {
        /// <summary>
        /// Define repository instance
        /// </summary>
        public IAvailabilityReportRepository Repository { get; set; }
        /// <summary>
        /// Define repository instance
        /// </summary>
        public IClientDetail ClientDetail { get; set; }
        /// <summary>
        /// Define repository instance
        /// </summary>
        public IAccountExecutive AccountExecutive { get; set; }
        /// <summary>
        /// Constructor for AvailabilityReport Business class
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="clientDetail"></param>
        /// <param name="accountExecutive"></param>
        public AvailabilityReportBusiness(IAvailabilityReportRepository repository, IClientDetail clientDetail, IAccountExecutive accountExecutive)
        {
            // The client and account-executive services are kept only to supply lookups for the
            // screen.
            this.Repository = repository;
            this.ClientDetail = clientDetail;
            this.AccountExecutive = accountExecutive;
        }

        /// <summary>
        /// getAvailabilityReportSummary Method
        /// </summary>
        /// <param name="availabilitysearch"></param>
        /// <returns></returns>
        public ResultModel getAvailabilityReportSummary(AvailabilityReportSearchModel availabilitysearch)
        {
            ResultModel _resultModel = new ResultModel();
            // Datas is replaced with a fresh dictionary, while Lookups is used as ResultModel
            // creates it, since Add is called on it directly.
            _resultModel.Datas = new Dictionary<string, IEnumerable<object>>();
            // Summary and detail come from two separate repository calls with the same search,
            // keyed AvailabilitySummary and AvailabilityDetail.
            _resultModel.Datas.Add("AvailabilitySummary", Repository.getAvailabilityReportSummary(availabilitysearch));
            _resultModel.Datas.Add("AvailabilityDetail", Repository.getAvailabilityReportDetail(availabilitysearch));
            // Lookups are added only when getLookUps is true, so repeated searches can skip
            // reloading client and account-executive lists.
            if (availabilitysearch.getLookUps)
            {
                _resultModel.Lookups.Add("ClientNameList", ClientDetail.GetClientforLookup());
                _resultModel.Lookups.Add("AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup());
            }
            return _resultModel;
        }


        /// <summary>
        /// getAvailabilityReportLookUps Method
        /// </summary>
        /// <returns></returns>
        public ResultModel getAvailabilityReportLookUps()
        {
            // A collection initializer without new calls Add on the existing Lookups instance, so
            // it relies on ResultModel having created it.
            return new ResultModel()
            {
                Lookups =
                {
                    {"ClientNameList", ClientDetail.GetClientforLookup()},
                    {"AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup()}
                }
            };
        }

        /// <summary>
        /// To Call the Rdlc Call
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public ReportExportModel ExportAvailabilityReport(AvailabilityReportSearchModel search)
        {
            try
            {
                var ResultRecord = new List<AvailabilityReportListModel>();
                // The rows are materialized with ToList, so the query runs here; the empty list
                // assigned just before is replaced.
                ResultRecord = Repository.getAvailabilityReportonFilter(search).ToList();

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


                // A null ReportType becomes Excel and uses rptAvailabilityReports.rdlc; any other
                // value, matched exactly and case-sensitively against "Excel", uses the _PDF
                // template. The page is 21 inches wide.
                return new ReportExportModel()
                {
                    FileName = "AvailabilityReport",
                    ReportType = search.ReportType == null ? "Excel" : search.ReportType,
                    ReportData = ResultRecord,
                    DataSetName = "dsAvailability",
                    ReportName = search.ReportType == null || search.ReportType == "Excel" ? "rptAvailabilityReports.rdlc" : "rptAvailabilityReports_PDF.rdlc",
                    ReportParametersCollection = ReportParametersModel,
                    DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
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
