/*
 * Declares management dashboard queries that all take a ManagementDashboardSearchModel: a summary
 * list, a client aging summary and export rows.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IManagementDashBoardRepository
    {
        IEnumerable<ManagementDashboardListModel> getManagementDashBoardSummary(ManagementDashboardSearchModel managementDashBoardSearch);
        IEnumerable<ClientAgingSummaryModel> getClientAgingSummaryDetail(ManagementDashboardSearchModel managementDashBoardSearch);
        IEnumerable<ManagementDashboardExportModel> getExportData(ManagementDashboardSearchModel search);
    }
}
