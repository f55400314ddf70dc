/*
 * Serves open discount data: the filtered invoice list and the report both take
 * OpenDiscountSearchModel, and the report comes back as a ResultModel.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IOpenDiscountRepository
    {
        IEnumerable<OpenDiscountReportListModel> GetInvoiceListOnFilter(OpenDiscountSearchModel model);
        ResultModel GetOpenDiscountReport(OpenDiscountSearchModel model);
    }
}
