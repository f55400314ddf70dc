/*
 * Declares three availability report queries that each return AvailabilityReportListModel rows. A
 * summary and a detail are built from an AvailabilityReportSearchModel, and a filtered variant
 * takes the same model type.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IAvailabilityReportRepository
    {
        IEnumerable<AvailabilityReportListModel> getAvailabilityReportSummary(AvailabilityReportSearchModel availabilitysearch);
        IEnumerable<AvailabilityReportListModel> getAvailabilityReportDetail(AvailabilityReportSearchModel availabilitysearch);
        IEnumerable<AvailabilityReportListModel> getAvailabilityReportonFilter(AvailabilityReportSearchModel model);
    }
}
