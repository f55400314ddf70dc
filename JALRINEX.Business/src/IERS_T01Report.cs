using JALRINEX.Common;
using JALRINEX.Models;
using ClosedXML.Excel;
using iTextSharp.text;
using System.Collections.Generic;
using System.Data;
using System.Transactions;

namespace JALRINEX.Business
{
    /// <summary>
    /// ERS_T01 report: data, export and rendering.
    /// </summary>
    public interface IERS_T01Report
    {

        IEnumerable<ERS_T01ReportListModel> GetERS_T01Report(ERS_T01ReportModel reportFilter);

        /// <summary>
        /// export ERS_T01 Report 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        ReportExportModel ExportERS_T01Report(ERS_T01ReportModel search);

        /// <summary>
        /// Returns a DataTable, which goes into a DataSet for the Excel and PDF renderers.
        /// </summary>
        DataTable ExportERS_T01ReportDT(ERS_T01ReportModel reportFilter);

        /// <summary>
        /// Export file in excel
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        XLWorkbook ExportERS_T01ReportDTInExcel(DataSet ds);

        /// <summary>
        /// Export file in pdf
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="pdfDoc"></param>
        void RenderERS_TO1ReportInPDF(DataSet ds, iTextSharp.text.Document pdfDoc);

        /// <summary>
        /// Scheduled variant that writes to the given name and path.
        /// </summary>
        string ExportERST01Report(string filename, string path);
    }
}
