/*
 * Supplies the term changes screen. Lookups for account executives and clients come from two other
 * business services, while the list and its export read rows from the terms change repository
 * using the same search model. The export only packages the data and layout settings in a
 * ReportExportModel for rendering elsewhere.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class TermChanges: ITermChanges
    {
        public IAccountExecutive AccountExecutive { get; set; }
        public IClientDetail ClientDetail { get; set; }
        public ITermsChangeRepository Repository { get; set; }

        public TermChanges(IAccountExecutive accountExecutive, IClientDetail clientDetail, ITermsChangeRepository repository)
        {
            this.AccountExecutive = accountExecutive;
            this.ClientDetail = clientDetail;
            this.Repository = repository;
        }

        public ResultModel GetLookup()
        {
            // The nested initializer calls Add on the Lookups dictionary that ResultModel already
            // holds; it creates none, so that property must be non-null.
            return new ResultModel
            {
                Lookups = 
                {
                    {"AccountExecutiveList",AccountExecutive.GetAccountExecutiveforLookup() },
                    {"ClientNameList",      ClientDetail.GetClientforLookup() }
                },
            };
        }

        public IEnumerable<TermChangeReportListModel> GetTermChangesList(TermChangeReportModel model)
        {
            return Repository.GetTermChangeList(model);
        }
        public ReportExportModel ExportTermChangesReport(TermChangeReportModel search)
        {
            try
            {
                List<TermChangeReportListModel> _Termchangereportlist = new List<TermChangeReportListModel>();
                _Termchangereportlist = Repository.GetTermChangeList(search).ToList();
                #region Report param
                // The parameter list stays empty but is still passed, so the export carries a
                // collection rather than null.
                List<ReportParametersModel> reportParamCollection = new List<ReportParametersModel>();  // Reports parameters to be passed
                #endregion

                // Only a null reportType defaults to Excel, and rptTermChanges.rdlc is used for
                // every type, on a 15in by 8in page with one-inch side margins.
                return new ReportExportModel
                {
                    FileName = "TermChangesReport",
                    ReportType = search.reportType == null ? "Excel" : search.reportType,
                    ReportData = _Termchangereportlist,
                    DataSetName = "TermChangesDataSet",
                    ReportName = "rptTermChanges.rdlc",
                    ReportParametersCollection = reportParamCollection,
                    //This is required to export report as landscape
                    DeviceInfo = "<DeviceInfo>" +
                    "  <OutputFormat></OutputFormat>" +
                    "  <PageWidth>15in</PageWidth>" +
                    "  <PageHeight>8in</PageHeight>" +
                    "  <MarginTop>0.5in</MarginTop>" +
                    "  <MarginLeft>1in</MarginLeft>" +
                    "  <MarginRight>1in</MarginRight>" +
                    "  <MarginBottom>0.5in</MarginBottom>" +
                    "</DeviceInfo>",
                };
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }
    }
}
