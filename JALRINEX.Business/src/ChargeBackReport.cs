/*
 * Serves charge-back report data. Customer-name lookups and the two filtered grids pass straight
 * to the repository. The export reads the full report list and packages it with layout settings
 * for a report renderer. The export's output type falls back to Excel when none is given, and it
 * sends an empty report parameter list.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class ChargeBackReport : IChargeBackReport
    {
        public IChargeBackReportRepository Repository { get; set; }

        public ChargeBackReport(IChargeBackReportRepository repository)
        {
            this.Repository = repository;

        }

        public IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId)
        {
            return Repository.GetChargeBackCustomerNameLookUp(clientId);
        }

        public IEnumerable<ChargeBackReportModelGrid1> GetChargeBackFilteredCustomerList(ChargeBackReportFiltersModel chargebacksearch)
        {
            return Repository.GetChargeBackFilteredCustomerList(chargebacksearch);
        }

        public IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredInvoiceList(ChargeBackReportFiltersModel chargebacksearch)
        {
            return Repository.GetChargeBackFilteredInvoiceList(chargebacksearch);
        }

        /// <summary>
        /// Builds the export descriptor. The rows come from the repository and are materialized
        /// with ToList, and the parameter collection is empty. DeviceInfo fixes a 23in by 9in page
        /// with 0.5in top and bottom margins and 1in side margins.
        /// </summary>
        public ReportExportModel ExportChargeBackReport(ChargeBackReportModel chargebackmodel)
        {
            try
            {
                Repository = new ChargeBackReportRepository();
                var Result = new List<ChargeBackReportModel>();
                Result = Repository.GetChargeBackReportList(chargebackmodel).ToList();
                List<ReportParametersModel> objcol = new List<ReportParametersModel>();

                // A null reportType gives type Excel and ChargeBack.rdlc. A reportType of "Excel"
                // also picks that file. The comparison is exact, so "excel" falls to the other
                // branch.
                return new ReportExportModel()
                {
                    FileName = "ChargeBackReport",
                    ReportType = chargebackmodel.reportType == null ? "Excel" : chargebackmodel.reportType,
                    ReportData = Result,
                    DataSetName = "dsChargeBackDataSet",
                    ReportName = chargebackmodel.reportType == null || chargebackmodel.reportType == "Excel" ? "ChargeBack.rdlc" : "null",
                    ReportParametersCollection = objcol,
                    DeviceInfo = "<DeviceInfo>" + "  <OutputFormat></OutputFormat>" +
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
                // Rethrows the caught exception unchanged, so callers see any repository failure
                // as it was raised.
                throw;
            }
        }
    }
}
