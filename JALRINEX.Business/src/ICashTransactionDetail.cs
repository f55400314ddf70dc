using JALRINEX.Models;

namespace JALRINEX.Business
{
    /// <summary>
    /// Cash transaction lookups, summary and export.
    /// </summary>
    public interface ICashTransactionDetail
    {
        /// <summary>
        /// Gets the cash transaction detail look ups.
        /// </summary>
        /// <returns>LookUps for Cash Transaction Detail</returns>
        ResultModel getCashTransactionDetailLookUps();

        /// <summary>
        /// Gets the cash transaction summary.
        /// </summary>
        /// <param name="managementDashBoardSearch">The management dash board search.</param>
        /// <returns>Cash Transaction Reports For Management DashBoard </returns>
        ResultModel getCashTransactionSummary(CashTransactionSearchModel managementDashBoardSearch);

        /// <summary>
        /// Exports the cash transaction report.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        ReportExportModel ExportCashTransactionReport(CashTransactionSearchModel search);
    }
}
