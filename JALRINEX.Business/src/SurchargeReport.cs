/*
 * Serves the surcharge report. On-screen results come back as customer and client lists keyed in a
 * ResultModel, and the export path builds a ReportExportModel that holds the rows, an RDLC layout,
 * a statement date parameter and landscape page settings. All data comes from the injected
 * repository; nothing is rendered here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using Ninject;

namespace JALRINEX.Business
{
    public class SurchargeReportBusiness : ISurchargeReport
    {
        public ISurchargeReportRepository Repository { get; set; }
        public SurchargeReportBusiness(ISurchargeReportRepository repository)
        {
            this.Repository = repository;

        }

        public ResultModel GetSurchargeReport(SurchargeReportSearchModel surchargeSearch)
        {
            ResultModel model = new ResultModel();
            model.Datas = new Dictionary<string, IEnumerable<object>>();
            // Both lists use the same search model, so customer and client rows follow one filter,
            // and callers read them by these two keys.
            model.Datas.Add("CustomerSurchargeList",
              Repository.GetCustomerSurchargeReport(surchargeSearch)
                );
            model.Datas.Add("ClientSurchargeList",
                 Repository.GetClientSurchargeReport(surchargeSearch));
            return model;
        }

        public IEnumerable<SurchageReportLiteListModel> GetSurchargeReportOnClientList(ClientSurchargeReportModel surchargeSearch)
        {
            return Repository.GetSurchargeReportOnClientList(surchargeSearch);
        }
        public ReportExportModel ExportSurchargeReport(SurchargeReportSearchModel surchargeSearch)
        {
            try
            {
                // Both a real null and the text "null" fall back to Excel, so the later lines
                // always see a concrete type.
                surchargeSearch.ReportType = (surchargeSearch.ReportType == "null" || surchargeSearch.ReportType == null) ? "Excel" : surchargeSearch.ReportType;
                List<SurchageReportListModel> _surchargereportlist = new List<SurchageReportListModel>();
                _surchargereportlist = Repository.GetSurchargeReportForExport(surchargeSearch).ToList();
              
                #region Report param
                // The only parameter is StatementDate in MM/dd/yyyy form, or an empty string when
                // the search has no date.
                List<ReportParametersModel> reportParamCollection = new List<ReportParametersModel>();  // Reports parameters to be passed
                // add paramter items generically to ReportParameters 
                reportParamCollection.Add(new ReportParametersModel
                {
                    ParamaterName = "StatementDate",
                    Value = surchargeSearch.StatementDate.HasValue ? surchargeSearch.StatementDate.Value.ToString(@"MM/dd/yyyy") : ""
                });
                #endregion

                // Excel gets rptSurchargeReport.rdlc, and any other type, such as PDF, gets the
                // _PDF layout; the page is 15in wide by 11.69in high, with half-inch top and
                // bottom margins.
                return new ReportExportModel
                {
                    FileName = "SurhargeReport",
                    ReportType = surchargeSearch.ReportType,
                    ReportData = _surchargereportlist,
                    DataSetName = "dsSurchargeReport",
                    ReportName = (surchargeSearch.ReportType == null || surchargeSearch.ReportType == "Excel") ? "rptSurchargeReport.rdlc" : "rptSurchargeReport_PDF.rdlc",
                    ReportParametersCollection = reportParamCollection,
                    //This is required to export report as landscape
                    DeviceInfo = "<DeviceInfo>" +
                    "  <OutputFormat></OutputFormat>" +
                    "  <PageWidth>15in</PageWidth>" +
                    "  <PageHeight>11.69in</PageHeight>" +
                    "  <MarginTop>0.5in</MarginTop>" +
                    "  <MarginBottom>0.5in</MarginBottom>" +
                    "</DeviceInfo>",
                };
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the repository error with its original stack trace.
                throw;
            }
        }



    }
}
