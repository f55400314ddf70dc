/*
 * Builds the export description for the audit-trail report. It fetches the rows through the export
 * repository and returns a ReportExportModel that names the RDLC report and its dataset, takes the
 * output type from the search, and lays out a page 20 inches wide and 8.5 inches high.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class AuditTrailExport : IAuditTrailExport
    {
        public IAuditTrailExportRepository ExportRepository;
        public AuditTrailExport(IAuditTrailExportRepository exportRepository)
        {
            this.ExportRepository = exportRepository;
        }
        public ReportExportModel GetExportAuditTrailList(AuditTrailModel search)
        {
            // Datas must hold the AuditDetailList key, or the dictionary indexer below throws
            // KeyNotFoundException.
            ResultModel _resultModel = ExportRepository.GetAuditTrailList(search);
            List<ReportParametersModel> ReportParametersModel = new List<ReportParametersModel>();
            // No report parameters are sent, so ReportParametersCollection is null for this
            // export.
            return new ReportExportModel()
            {
                FileName = "AuditTrailDetails",
                ReportType = search.ReportType,
                DataSetName = "AuditTrailDetailsDataSet",
                ReportData = _resultModel.Datas["AuditDetailList"],
                ReportParametersCollection = null,
                ReportName = "rptAuditTrailDetails.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                         "  <OutputFormat></OutputFormat>" +
                                         "  <PageWidth>20in</PageWidth>" +
                                         "  <PageHeight>8.5in</PageHeight>" +
                                         "  <MarginTop>0.5in</MarginTop>" +
                                         "  <MarginLeft>1in</MarginLeft>" +
                                         "  <MarginRight>1in</MarginRight>" +
                                         "  <MarginBottom>0.5in</MarginBottom>" +
                                         "</DeviceInfo>"
            };
        }
    }
}
