using JALRINEX.Models;

namespace JALRINEX.Business
{
    /// <summary>
    /// Lookups, on-screen summary and export for AR aging.
    /// </summary>
    public interface IARAging
    {
        /// <summary>
        /// Gets the AR Aging lookups
        /// </summary>
        /// <returns></returns>
        ResultModel getARAgingLookUps();

        /// <summary>
        /// Gets the AR aging summary of clients with respect to filter
        /// </summary>
        /// <param name="arAgingSearch">The filter criteria</param>
        /// <returns>The reult set of AR Aging with respect to filetr criteria</returns>
        ResultModel getARAgingSummaryDetail(ARAgingSearchModel arAgingSearch);

        /// <summary>
        /// Exports the ExportARAgingReport
        /// </summary>
        /// <param name="search"></param>
        /// <returns>The reult set of AR Aging with respect to filetr criteria</returns>
        ReportExportModel ExportARAgingReport(ARAgingSearchModel search);
    }
}
