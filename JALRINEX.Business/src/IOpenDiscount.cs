/*
 * Declares open discount queries that each take an OpenDiscountSearchModel: a search returning a
 * ResultModel, a filtered invoice list, and two exports returning ReportExportModel, one general
 * and one for a client.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;

namespace JALRINEX.Business
{
    public interface IOpenDiscount
    {
        ResultModel GetOpenDiscountReport(OpenDiscountSearchModel model);
        ReportExportModel ExportOpenDiscountReport(OpenDiscountSearchModel search);

        IEnumerable<OpenDiscountReportListModel> GetInvoiceListOnFilter(OpenDiscountSearchModel model);
        ReportExportModel ExportOpenDiscountClientReport(OpenDiscountSearchModel search);
    }
}
