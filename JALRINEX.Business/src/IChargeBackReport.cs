using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    /// <summary>
    /// Chargeback report export and its two drill-down grids, by customer and by invoice.
    /// </summary>
    public interface IChargeBackReport
    {
        /// <summary>
        /// Export chargeback Report.
        /// </summary>
        /// <param name="chargeBackModel">The charge back model.</param>
        /// <returns>The ReportExportModel summary.</returns>
        ReportExportModel ExportChargeBackReport(ChargeBackReportModel chargeBackModel);

        /// <summary>
        /// Gets/Filters the details of customer name.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <returns>The list of base lookup of chargeback customer name.</returns>
        IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId);

        /// <summary>
        /// Gets/Filters the details of customer name.
        /// </summary>
        /// <param name="chargebacksearch">The chargebacksearch.</param>
        /// <returns>The list of Grid 1(Details aggregated by Customer).</returns>
        IEnumerable<ChargeBackReportModelGrid1> GetChargeBackFilteredCustomerList(ChargeBackReportFiltersModel chargebacksearch);

        /// <summary>
        /// Gets/Filters the details of invoice.
        /// </summary>
        /// <param name="chargebacksearch">The chargebacksearch.</param>
        /// <returns>The list of filter customer invoices.</returns>
        IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredInvoiceList(ChargeBackReportFiltersModel chargebacksearch);
    }
}
