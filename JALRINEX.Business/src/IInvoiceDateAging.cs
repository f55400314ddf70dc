/*
 * Declares invoice date aging operations: lookups, plus a summary detail and an export that both
 * take InvoiceDateAgingSearchModel.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IInvoiceDateAging
    {
        ResultModel getInvoiceDateAgingLookUps();

        ResultModel getInvoiceDateAgingSummaryDetail(InvoiceDateAgingSearchModel arAgingSearch);

        ReportExportModel ExportInvoiceDateAgingReport(InvoiceDateAgingSearchModel search);
    }
}
