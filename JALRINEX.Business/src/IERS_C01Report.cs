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
    /// ERS_C01 report: data, export and rendering.
    /// </summary>
    public interface IERS_C01Report
    {

        IEnumerable<ERS_C01ReportListModel> GetERS_C01Report(ERS_C01ReportModel reportFilter);

        /// <summary>
        /// export ERS_C01 Report 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        ReportExportModel ExportERS_C01Report(ERS_C01ReportModel search);

        /// <summary>
        /// Returns a DataTable, which goes into a DataSet for the Excel and PDF renderers.
        /// </summary>
        DataTable ExportERS_C01ReportDT(ERS_C01ReportModel reportFilter);

        /// <summary>
        /// Export file in excel
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        XLWorkbook ExportERS_C01ReportDTInExcel(DataSet ds);

        /// <summary>
        /// Export file in pdf
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="pdfDoc"></param>
        void RenderERS_CO1ReportInPDF(DataSet ds, iTextSharp.text.Document pdfDoc);

        /// <summary>
        /// Scheduled variant that writes to the given name and path.
        /// </summary>
        string ExportERSC01Report(string filename, string path);
    }
}
