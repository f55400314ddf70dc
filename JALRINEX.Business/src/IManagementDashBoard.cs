/*
 * Declares management dashboard operations: lookups; a report summary, export data and two exports
 * that all take ManagementDashboardSearchModel; and a client aging summary for a client id and a
 * DateTime report date.
 */
using JALRINEX.Models;
using System;

namespace JALRINEX.Business
{
    public interface IManagementDashBoard
    {
        ResultModel getManagementDashBoardReportSummary(ManagementDashboardSearchModel managementDashBoardSearch);

        ResultModel getManagementDashBoardLookUps();

        ResultModel getClientAgingSummaryDetail(int clientId, DateTime reportDate);

        ReportExportModel ExportManagementDashBoardReport(ManagementDashboardSearchModel search);

        ResultModel getExportData(ManagementDashboardSearchModel managementDashBoardSearch);

        ReportExportModel ExportManagementDashBoardSummaryReport(ManagementDashboardSearchModel search);
    }
}
