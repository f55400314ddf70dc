/*
 * Serves NOA report screens with three things: a lookup bundle of NOA types, clients and
 * customers; the filtered report list; and an export descriptor for rendering that list. The list
 * and the export both query the repository with the same search model. The client and customer
 * lookups come from the injected detail services.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using static JALRINEX.Models.GlobalEnums;

namespace JALRINEX.Business
{
    public class NOAReport : INOAReport
    {
        public IClientDetail ClientDetail { get; set; }
        public ICustomerDetail CustomerDetail { get; set; }

        private INOAReportRepository Repository { get; set; }

        public NOAReport(INOAReportRepository repository,IClientDetail clientDetail ,ICustomerDetail customerDetail)
        {


            this.Repository = repository;
            this.ClientDetail = clientDetail;
            this.CustomerDetail = customerDetail;
        }

        /// <summary>
        /// The three lookups are stored under the keys TypeList, ClientNameList and
        /// CustomerNameList. The customer lookup is called with no arguments.
        /// </summary>
        public ResultModel getNOALookUps()
        {
            var result = new ResultModel();

            result.Lookups.Add("TypeList", GetTypeList());
            result.Lookups.Add("ClientNameList", ClientDetail.GetClientforLookup());
            result.Lookups.Add("CustomerNameList", CustomerDetail.GetCustomerforLookup());

            return result;
        }
        public IEnumerable<BaseLookup> GetTypeList()
        {
            // Produces one entry per NOAType value. The text is the description from
            // GetDescription, and the value is the numeric value as a string, so a member with
            // value 2 gives "2".
            return from NOAType x in Enum.GetValues(typeof(NOAType))
                   select new BaseLookup { text = x.GetDescription(), value = Convert.ToString(Convert.ToInt32(x)) };

        }

        public IEnumerable<NOAReportListModel> GetNOAReportList(NOAReportModel noaReportsearch)
        {
             return Repository.GetNOAReportList(noaReportsearch);
        }


        public ReportExportModel ExportNOAReport(NOAReportModel search)
        {
            try
            {
                var Result = new List<NOAReportListModel>();
                // The rows are materialized with ToList before being handed to the report.
                Result = Repository.GetNOAReportList(search).ToList();
                List<ReportParametersModel> objcol = new List<ReportParametersModel>();
                // The start and end dates become report parameters in MM/dd/yyyy form. The slash
                // in a custom format string is replaced by the current culture's date separator.
                objcol.Add(new ReportParametersModel() { ParamaterName = "startDate", Value = search.StartDate.ToString("MM/dd/yyyy") });
                objcol.Add(new ReportParametersModel() { ParamaterName = "endDate", Value = search.EndDate.ToString("MM/dd/yyyy") });


                // The type defaults to Excel when reportType is null, but every type names the
                // same PDF report definition. The page is 15in by 8in, with 0.5in top and bottom
                // margins and 1in side margins.
                return new ReportExportModel()
                {
                    FileName = "NOAReport",
                    ReportType = search.reportType == null ? "Excel" : search.reportType,
                    ReportData = Result,
                    DataSetName = "dsNOAReport",
                    ReportName = "rptNOAReport_PDF.rdlc",
                    ReportParametersCollection = objcol,
                    DeviceInfo = "<DeviceInfo>" + "  <OutputFormat></OutputFormat>" +
                                                    "  <PageWidth>15in</PageWidth>" +
                                                    "  <PageHeight>8in</PageHeight>" +
                                                    "  <MarginTop>0.5in</MarginTop>" +
                                                    "  <MarginLeft>1in</MarginLeft>" +
                                                    "  <MarginRight>1in</MarginRight>" +
                                                    "  <MarginBottom>0.5in</MarginBottom>" +
                            "</DeviceInfo>"
                };
            }
            catch (Exception)
            {
                // Rethrows the original exception unchanged.
                throw;
            }
        }
    }
}
