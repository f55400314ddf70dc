/*
 * Supplies the data for a management dashboard. It gathers dropdown lookups from four injected
 * business services and two enums, fetches summary and aging data from the dashboard repository,
 * and builds report export descriptors for a detail report and a summary report. Every
 * search-driven method passes the same ManagementDashboardSearchModel straight to the repository
 * and only packages what comes back. The results go either under fixed string keys in a
 * ResultModel or as report data in a ReportExportModel. Each export descriptor names an .rdlc
 * template, a dataset name, an AsOfDate parameter and a page layout.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class ManagementDashBoard : IManagementDashBoard
    {
        #region Repository

        public IClientDetail ClientDetail { get; set; }

        public IAccountExecutive AccountExecutive { get; set; }

        public IParticipantSetup Participant { get; set; }

        public ILoanType LoanType { get; set; }

        public IManagementDashBoardRepository Repository { get; set; }

        #endregion

        public ManagementDashBoard(IClientDetail clientDetail, IAccountExecutive accountExecutive, IParticipantSetup participant
                                    , ILoanType loantype, IManagementDashBoardRepository repository)
        {
            ClientDetail = clientDetail;
            AccountExecutive = accountExecutive;
            Participant = participant;
            LoanType = loantype;
            Repository = repository;
        }

        public ResultModel getManagementDashBoardLookUps()
        {
            // The nested initializer calls Add on the Lookups instance the new ResultModel already
            // holds rather than assigning a new one, so that instance must exist after
            // construction. Callers read each list back by its key, and the loan types come from
            // the variant that returns every active type.
            var res = new ResultModel
            {
                Lookups =
                            {
                                //Clients List
                                { "ClientNameList", ClientDetail.GetClientforLookup() },
                                //AccountExecutives List
                                { "AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup() },
                                //ParticipantList
                                { "ParticipantList",  Participant.GetParticipantLookup() },
                                //LoanType 
                                { "LoanTypeList",  LoanType.GetLoanTypeListForLookupforAll() },
                                //Recourse
                                { "RecourseList",  GetRecourseList() },
                                //GroupCode List
                                { "GroupCodeList",  GetGroupCodeList() },

                            }
            };
            return res;
        }

        public IEnumerable<BaseLookup> GetGroupCodeList()
        {
            // Enum.GetValues returns members ordered by their underlying value, so the list
            // follows numeric order, and value holds the number as text (a member worth 2 gives
            // "2"). The query is not materialised, so every enumeration runs it again.
            var groupCodeList = Enum.GetValues(typeof(GlobalEnums.GroupCode))
                          .Cast<GlobalEnums.GroupCode>().Select(x => new BaseLookup
                          {
                              text = x.GetDescription(),
                              value = Convert.ToInt32(x).ToString()
                          });
            return groupCodeList;
        }

        public IEnumerable<BaseLookup> GetRecourseList()
        {
            // Built the same way as the group code list: numeric order, the number as text in
            // value, and evaluated lazily each time it is enumerated.
            var RecourseList = Enum.GetValues(typeof(GlobalEnums.Recourse))
                          .Cast<GlobalEnums.Recourse>().Select(x => new BaseLookup
                          {
                              text = x.GetDescription(),
                              value = Convert.ToInt32(x).ToString()
                          });

            return RecourseList;
        }

        public ResultModel getManagementDashBoardReportSummary(ManagementDashboardSearchModel managementDashBoardSearch)
        {
            var resultmodel = new ResultModel();
            resultmodel.Datas = new Dictionary<String, IEnumerable<Object>>();
            // Both entries come from the repository using the same search model. The keys are the
            // names callers use to read the entries from Datas.
            resultmodel.Datas.Add("ManagementDashBoardSummary", Repository.getManagementDashBoardSummary(managementDashBoardSearch));
            resultmodel.Datas.Add("ClientSummaryAgingDetailList", Repository.getClientAgingSummaryDetail(managementDashBoardSearch));

            return resultmodel;
        }

        public ResultModel getClientAgingSummaryDetail(int clientId, DateTime reportDate)
        {
            var resultmodel = new ResultModel();
            resultmodel.Datas = new Dictionary<String, IEnumerable<Object>>();

            return resultmodel;
        }

        public ReportExportModel ExportManagementDashBoardReport(ManagementDashboardSearchModel search)
        {
            var reportList = new List<ManagementDashboardExportModel>();

            reportList = Repository.getExportData(search).ToList();
            var reportParam = new List<ReportParametersModel>();

            // AsOfDate is the search date when one is given, otherwise the current time, formatted
            // month/day/year. In a custom format the slash stands for the current culture's date
            // separator.
            reportParam.Add(new ReportParametersModel
            {
                ParamaterName = "AsOfDate",
                Value = (search.Date != null ? search.Date.Value.ToString("MM/dd/yyyy") : DateTimeOffset.Now.ToString("MM/dd/yyyy"))
            });

            // A null ReportType becomes Excel, and any other value passes through unchanged. The
            // template test is case-sensitive, so only null or exactly "Excel" picks the Excel
            // layout, and "excel" or "PDF" gets the _PDF template. DeviceInfo sets a 26-inch wide,
            // 9-inch high page.
            return new ReportExportModel
            {
                FileName = "ManagementDashBoardReport",
                ReportType = search.ReportType == null ? "Excel" : search.ReportType,
                ReportData = reportList,
                DataSetName = "dsManagementDashBoard",
                ReportName = ((search.ReportType == null || search.ReportType == "Excel") ? "rptManagementDashBoard.rdlc" : "rptManagementDashBoard_PDF.rdlc"),
                ReportParametersCollection = reportParam,
                DeviceInfo = "<DeviceInfo>" +
                  "  <OutputFormat></OutputFormat>" +
                  "  <PageWidth>26in</PageWidth>" +
                  "  <PageHeight>9in</PageHeight>" +
                  "  <MarginTop>0.5in</MarginTop>" +
                  "  <MarginLeft>1in</MarginLeft>" +
                  "  <MarginRight>1in</MarginRight>" +
                  "  <MarginBottom>0.5in</MarginBottom>" +
                  "</DeviceInfo>"
            };
        }

        public ResultModel getExportData(ManagementDashboardSearchModel managementDashBoardSearch)
        {
            var resultmodel = new ResultModel();
            resultmodel.Datas = new Dictionary<String, IEnumerable<Object>>();
            // Runs the same repository export query as the detail report but returns it under the
            // summary key instead of as a report descriptor.
            resultmodel.Datas.Add("ManagementDashBoardSummary", Repository.getExportData(managementDashBoardSearch));

            return resultmodel;
        }

        public ReportExportModel ExportManagementDashBoardSummaryReport(ManagementDashboardSearchModel search)
        {
            // The bare throw passes the original exception and its stack trace to the caller
            // unchanged.
            try
            {

                var reportList = new List<ManagementDashboardListModel>();

                reportList =
                        Repository.getManagementDashBoardSummary(search).ToList();

                var reportParam = new List<ReportParametersModel>();

                reportParam.Add(new ReportParametersModel
                {
                    ParamaterName = "AsOfDate",
                    Value = (search.Date != null ? search.Date.Value.ToString("MM/dd/yyyy") : DateTimeOffset.Now.ToString("MM/dd/yyyy"))
                });

                // Unlike the detail export, one template serves every ReportType and the page is
                // 27 inches wide. The dataset name is shared with the detail report.
                return new ReportExportModel
                {
                    FileName = "ManagementDashBoardSummaryReport",
                    ReportType = search.ReportType == null ? "Excel" : search.ReportType,
                    ReportData = reportList,
                    DataSetName = "dsManagementDashBoard",
                    ReportName = "rptManagementDashBoardSummary.rdlc",
                    ReportParametersCollection = reportParam,
                    DeviceInfo = "<DeviceInfo>" +
                      "  <OutputFormat></OutputFormat>" +
                      "  <PageWidth>27in</PageWidth>" +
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
