/*
 * Declares transaction reporting in three layers. Filtered queries are driven by
 * TransactionFilterModel or the summary search models. Renderers turn a DataSet into a ClosedXML
 * workbook or write it into an iTextSharp document, and exports return a ReportExportModel or a
 * DataTable. Client variants take the client summary search model, GetTransactionFeeandSubType
 * works per type id, and ReverseTransaction is the only member that takes a reversal model and
 * returns a ResponseModel.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Common.LogManager;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository.Common;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Transactions;
using System.Web;

namespace JALRINEX.Business
{
    public interface ITransactionReport
    {
        ResultModel GetTransactionReportLookUp();
        IEnumerable<TransactionListModel> GetTransactionReport(TransactionFilterModel reportFilter);
        ResultModel GetClientTransactionReport(TransactionFilterModel reportFilter);

        ResultModel GetTransactionFeeandSubType(int typeId);

        ResponseModel ReverseTransaction(TransactionReversalModel data);

        IEnumerable<TransactionListModel> GetTransactionReportList(TransactionFilterModel reportFilter);

        XLWorkbook ExportTransactionReportInExcel(DataSet ds);

        ReportExportModel ExportTransactionReport(TransactionFilterModel reportFilter);

        DataTable ExportTransactionReportDT(TransactionFilterModel reportFilter);

        /// <summary>
        /// Writes into the pdfDoc the caller passes in and returns nothing, so the caller must
        /// supply the document.
        /// </summary>
        void RenderTransactionReportInPDF(DataSet ds, iTextSharp.text.Document pdfDoc);

        ResultModel GetTransactionSummary(TransactionSummarySearchModel reportFilter);

        ResultModel GetClientTransactionSummary(ClientTransactionSummarySearchModel reportFilter);

        IEnumerable<TransactionSummaryListModel> GetTransactionSummaryReport(TransactionSummarySearchModel reportFilter);

        ReportExportModel ExportTransactionSummary(TransactionSummarySearchModel reportFilter);

        ReportExportModel ExportClientTransactionSummary(ClientTransactionSummarySearchModel reportFilter);
        ReportExportModel ExportClientTransactionDetails(ClientTransactionSummarySearchModel reportFilter);

        TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel reportFilter);

    }
}
