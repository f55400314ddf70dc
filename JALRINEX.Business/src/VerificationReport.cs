/*
 * Backs a verification report screen with lookups, a search and an export request. GetLookup
 * combines client and account executive lists from the injected services with two enum lists built
 * locally as text/value pairs. GetVerificationReport hands the search model straight to the
 * repository. ExportVerificationReport runs the same repository query, materialises the rows and
 * wraps them with the file name, dataset, report definition and page settings a report renderer
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using static JALRINEX.Models.GlobalEnums;

namespace JALRINEX.Business
{
    public class VerificationReport : IVerificationReport
    {
        public IAccountExecutive AccountExecutive { get; set; }
        public IVerificationReportRepository Repository { get; set; }
        public IClientDetail ClientDetail { get; set; }

        public VerificationReport(IVerificationReportRepository repository, IAccountExecutive accountExecutive, IClientDetail clientDetail)
        {
            this.Repository = repository;
            this.AccountExecutive = accountExecutive;
            this.ClientDetail = clientDetail;
        }
        public ResultModel GetLookup()
        {
            // The collection initializer adds to the Lookups dictionary that ResultModel already
            // holds, so ResultModel must create it; this screen gets four lists and no
            // verification status list.
            return new ResultModel
            {
                Lookups = {
                                    {  "ClientNameList", this.ClientDetail.GetClientforLookup() },
                                    {  "AccountExecutiveList", this.AccountExecutive.GetAccountExecutiveforLookup()},
                                    {  "StatusList", GetStatusList()},
                                    {  "BorrowingvsNonBorrowing", GetBorrowingvsNonBorrowing()}
                        }
            };
        }
        public IEnumerable<BaseLookup> GetStatusList()
        {
            // Text comes from each member's description and value from its underlying integer as a
            // string; because the query is deferred, it is rebuilt each time it is enumerated.
            return
                (from Status item in Enum.GetValues(typeof(Status))
                 select new BaseLookup()
                 {
                     text = item.GetDescription(),
                     value = Convert.ToInt32(item).ToString()
                 });
        }
        public IEnumerable<BaseLookup> GetBorrowingvsNonBorrowing()
        {
            return
                (from BorrowingvsNonBorrowing item in Enum.GetValues(typeof(BorrowingvsNonBorrowing))
                 select new BaseLookup()
                 {
                     text = item.GetDescription(),
                     value = Convert.ToInt32(item).ToString()
                 });
        }
        public IEnumerable<VerificationReportListModel> GetVerificationReport(VerificationReportSearchModel verificationReportSearch)
        {
            // Returns the repository result as given, so whether it is already materialised
            // depends on the repository.
            return this.Repository.GetVerificationReportList(verificationReportSearch);
        }
        public ReportExportModel ExportVerificationReport(VerificationReportSearchModel search)
        {
            this.Repository = new VerificationReportRepository();
            List<VerificationReportListModel> data = new List<VerificationReportListModel>();
            // The export uses the same query as the on-screen search, so the exported rows follow
            // the same filter.
            data = this.Repository.GetVerificationReportList(search).ToList();

            List<ReportParametersModel> Paraams = new List<ReportParametersModel>();

            // A null ReportType defaults to Excel, and no report parameters are sent. The page is
            // 15 by 8 inches, with half-inch top and bottom margins and one-inch side margins.
            ReportExportModel rem = new ReportExportModel()
            {
                FileName = "VerificationReport",
                ReportType = (search.ReportType == null ? "Excel" : search.ReportType),
                ReportData = data,
                DataSetName = "dsVerificationReport",
                ReportName = "rptVerificationReport.rdlc",
                ReportParametersCollection = Paraams,
                DeviceInfo = "<DeviceInfo>" +
                                           "  <OutputFormat></OutputFormat>" +
                                           "  <PageWidth>15in</PageWidth>" +
                                           "  <PageHeight>8in</PageHeight>" +
                                           "  <MarginTop>0.5in</MarginTop>" +
                                           "  <MarginLeft>1in</MarginLeft>" +
                                           "  <MarginRight>1in</MarginRight>" +
                                           "  <MarginBottom>0.5in</MarginBottom>" +
                                           "</DeviceInfo>"
            };
            return rem;
        }
    }
}
