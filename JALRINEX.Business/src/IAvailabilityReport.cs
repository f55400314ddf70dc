using JALRINEX.Models;

namespace JALRINEX.Business
{
    /// <summary>
    /// Availability report summary, lookups and export.
    /// </summary>
    public interface IAvailabilityReport
    {
        /// <summary>
        /// Gets the availability report summary.
        /// </summary>
        /// <returns>The result of availability report summary.</returns>
        ResultModel getAvailabilityReportSummary(AvailabilityReportSearchModel availabilitysearch);

        /// <summary>
        /// Gets the look ups for availability report
        /// </summary>
        /// <returns>LookUps For Availablity Report with Search</returns>
        ResultModel getAvailabilityReportLookUps();

        /// <summary>
        /// Exports the availability report.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns>The export availability report.</returns>
        ReportExportModel ExportAvailabilityReport(AvailabilityReportSearchModel search);
    }
}
