/*
 * Produces the ERS - T01 report in three forms: a row list for display, an export model for a
 * report renderer, and a DataTable that is written to an Excel workbook or a PDF document. The
 * Excel path runs ExportERS_T01ReportDT, then ExportERS_T01ReportDTInExcel, which formats cells
 * through FormatNumeriColumns. ExportERST01Report chains these for the current date and saves the
 * workbook to disk. The PDF path expects the caller to place the DataTable in a DataSet and pass
 * an unopened iTextSharp document to RenderERS_TO1ReportInPDF. Sheet formatting and PDF column
 * widths depend on fixed column positions, so they must match the columns the repository returns.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;

namespace JALRINEX.Business
{
    public class ERS_T01Report : IERS_T01Report
    {
        public IERS_T01ReportRepository Repository { get; set; }


        public ERS_T01Report(IERS_T01ReportRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// To get ERS_T01 report rows
        /// </summary>
        /// <param name="reportFilter"></param>
        /// <returns>Report rows</returns>
        public IEnumerable<ERS_T01ReportListModel> GetERS_T01Report(ERS_T01ReportModel reportFilter)
        {
            // The repository result is returned unchanged, with no filtering or conversion here.
            return Repository.GetERS_T01Report(reportFilter);
        }
        /// <summary>
        /// To Export ERS_T01Report
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public ReportExportModel ExportERS_T01Report(ERS_T01ReportModel search)
        {
            try
            {
                // Excel is stored as null on the caller's search model, so the ReportType below
                // reads Excel again while later readers of the model see null for Excel requests;
                // other types are kept.
                search.reportType = search.reportType == "Excel" ? null : search.reportType;
                // The only report parameter is the start date as MM/dd/yyyy, or an empty string
                // when no start date was set.
                List<ReportParametersModel> reportParametersCollection = new List<ReportParametersModel> {  new ReportParametersModel
                    { ParamaterName = "startDate", Value = search.StartDate != null ? search.StartDate.Value.ToString("MM/dd/yyyy") : "" } };

                // The data comes from the same repository query as GetERS_T01Report with this
                // filter. The device settings give a 24 by 8.5 inch page with half-inch top and
                // bottom and one-inch side margins.
                ReportExportModel reportExportModel = new ReportExportModel
                {
                    FileName = "ERS_TOneReport",
                    ReportType = search.reportType == null ? "Excel" : search.reportType,
                    ReportData = Repository.GetERS_T01Report(search),

                    ReportParametersCollection = reportParametersCollection,
                    DataSetName = "ERS_T01DataSet",
                    ReportName = ((search.reportType == null) || (search.reportType == "Excel")) ? "rptERS_TOneReport.rdlc" : "rptERS_TOneReport.rdlc",

                    DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>24in</PageWidth>" +
                                "  <PageHeight>8.5in</PageHeight>" +
                                "  <MarginTop>0.5in</MarginTop>" +
                                "  <MarginLeft>1in</MarginLeft>" +
                                "  <MarginRight>1in</MarginRight>" +
                                "  <MarginBottom>0.5in</MarginBottom>" +
                                "</DeviceInfo>"

                };
                return reportExportModel;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///  This method builds the report data table
        /// </summary>
        /// <param name="reportFilter"></param>
        /// <returns></returns>
        public DataTable ExportERS_T01ReportDT(ERS_T01ReportModel reportFilter)
        {
            DataTable dt = null;
            // These names are passed to the converter together with the rows, and the same list is
            // used in both branches.
            List<string> skip = new List<string>{"Id", "Remitance Advice", "RemitanceAdvice"};
            // Only the exact text "Excel" takes the totals path; any other value, including null,
            // reads the export query instead and gets no total row.
            if (reportFilter.reportType == "Excel")
            {
                dt = DataTableConvertor.ToDataTable(Repository.GetERS_T01Report(reportFilter), skip);
                double total_ACHPayments = 0;
                double total_ClientPSListFundedAmtPaid = 0;
                double total_ClientToClientPayment = 0;
                double total_ClientPSListFeePaymentPSListFeePaid = 0;
                double total_ClientPSListRemitAdviceTotalDue = 0;
                double total_RemitAdviceTotalPSListFee = 0;
                // Zero-based columns 7 through 12 are summed over every row. A cell holding DBNull
                // converts to an empty string, which double.Parse rejects, and parsing follows the
                // current culture.
                foreach (DataRow dr in dt.Rows)
                {
                    total_ACHPayments = total_ACHPayments + double.Parse(dr[7].ToString());
                    total_ClientPSListFundedAmtPaid = total_ClientPSListFundedAmtPaid + double.Parse(dr[8].ToString());
                    total_ClientToClientPayment = total_ClientToClientPayment + double.Parse(dr[9].ToString());
                    total_ClientPSListFeePaymentPSListFeePaid = total_ClientPSListFeePaymentPSListFeePaid + double.Parse(dr[10].ToString());
                    total_ClientPSListRemitAdviceTotalDue = total_ClientPSListRemitAdviceTotalDue + double.Parse(dr[11].ToString());
                    total_RemitAdviceTotalPSListFee = total_RemitAdviceTotalPSListFee + double.Parse(dr[12].ToString());
                }
                // The total row leaves the first six columns empty, puts "Total" in column 6 and
                // the six sums after it, so each sum sits under the column it added up. For
                // example, two rows with 100.50 and 200 in column 7 give 300.5 there. Add throws
                // if the table has fewer than 13 columns.
                dt.Rows.Add("", "", "", "", "", "", "Total", total_ACHPayments, total_ClientPSListFundedAmtPaid, total_ClientToClientPayment, total_ClientPSListFeePaymentPSListFeePaid, total_ClientPSListRemitAdviceTotalDue, total_RemitAdviceTotalPSListFee);
            }
            else
            {
                dt = DataTableConvertor.ToDataTable(Repository.GetERS_T01ExportReport(reportFilter), skip);
            }

            return dt;
        }

        /// <summary>
        /// This method generates export in Excel
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public XLWorkbook ExportERS_T01ReportDTInExcel(DataSet ds)
        {
            // Worksheets.Add with a DataSet creates one sheet per table, named after the table,
            // with column headers in row 1 and data from row 2.
            XLWorkbook wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General;
            wb.Style.Font.Bold = true;


            // This lookup requires a table named ERS_T01Report, as ExportERST01Report sets it; any
            // other name makes this call throw.
            IXLWorksheet Worksheet = wb.Worksheets.Worksheet("ERS_T01Report");
            FormatNumeriColumns(Worksheet, ds);
            // The gray fill on row 1 marks the header row, while the data rows are painted white
            // in FormatNumeriColumns.
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        /// <summary>
        /// The outer counter colNumber is a worksheet row, not a column. It runs from 2 to the
        /// table's row count plus one, covering the data rows below the header, so 5 data rows
        /// format rows 2 to 6.
        /// </summary>
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {

            //to format currency and date columns
            for (int colNumber = 2; colNumber <= ds.Tables[0].Rows.Count + 1; colNumber++)
            {
                // Columns 1 through 18 of each data row get a white fill and a dotted gray right
                // border, giving each cell a visible divider.
                for (int i = 1; i <= 18; i++)
                {
                    Worksheet.Cell(colNumber, i).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(colNumber, i).Style.Border.SetRightBorder(XLBorderStyleValues.Dotted);
                    Worksheet.Cell(colNumber, i).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                // Column 1 is typed as a date and shown as mm/dd/yyyy.
                Worksheet.Cell(colNumber, 1).DataType = XLDataType.DateTime;
                Worksheet.Cell(colNumber, 1).Style.NumberFormat.Format = "mm/dd/yyyy";

                // Columns 8 through 16 are currency with two decimals and thousands separators,
                // and negatives appear in parentheses, so -1234.5 shows as ($1,234.50).
                Worksheet.Cell(colNumber, 8).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 9).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 10).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 10).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 11).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 12).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 13).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 14).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 15).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 15).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 16).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 16).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(colNumber, 16).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

            }
        }

        /// <summary>
        /// To Render ERS_T01 Report As PDF
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="pdfDoc"></param>
        public void RenderERS_TO1ReportInPDF(DataSet ds, iTextSharp.text.Document pdfDoc)
        {
            try
            {

                // The document is opened here and closed at the end, so the caller must pass one
                // that is not yet open and cannot add to it after this method returns.
                pdfDoc.Open();

                // The logo path comes from the Logo app setting and is resolved against the
                // current directory when relative; a missing setting or file makes this line
                // throw.
                Image png = iTextSharp.text.Image.GetInstance(System.IO.Path.GetFullPath(ConfigurationManager.AppSettings["Logo"]));
                // The logo is scaled to fit within 240 by 220 points, keeping its proportions.
                png.ScaleToFit(240f, 220f);
                png.SpacingBefore = 10f;
                png.SpacingAfter = 1f;
                png.Alignment = Element.ALIGN_LEFT;
                pdfDoc.Add(png);

                Chunk Head = new Chunk("ERS - T01 Report", FontFactory.GetFont("Calibri", 18, Font.BOLD));
                Paragraph headPara = new Paragraph();
                headPara.Alignment = Element.ALIGN_CENTER;
                headPara.Add(Head);

                pdfDoc.Add(headPara);

                Chunk asOfDateComponent;
                // The date shown is the server's current date in the culture's short format, not a
                // date taken from any filter.
                asOfDateComponent = new Chunk("As of Date :" + DateTime.Now.ToShortDateString(), FontFactory.GetFont("Calibri", 18));
                Paragraph asOfDatePara = new Paragraph();
                asOfDatePara.Alignment = Element.ALIGN_RIGHT;
                asOfDatePara.Add(asOfDateComponent);
                pdfDoc.Add(asOfDatePara);

                // An empty paragraph adds a blank line between the heading block and the table.
                asOfDatePara = new Paragraph();
                asOfDateComponent = new Chunk("", FontFactory.GetFont("Calibri", 18));
                asOfDatePara.Add(asOfDateComponent);
                pdfDoc.Add(asOfDatePara);

                var headerFont = FontFactory.GetFont("Calibri", 11, Font.BOLD);
                headerFont.Color = BaseColor.White;

                if (ds.Tables[0] != null)
                {

                    // One PDF column is created for each DataTable column.
                    PdfPTable pdfTable = new PdfPTable(ds.Tables[0].Columns.Count);
                    pdfTable.WidthPercentage = 100;
                    // The 18 relative widths give the third and fourth columns ten parts and every
                    // other column three. The array length must equal the column count or
                    // SetWidths throws.
                    int[] colwidth = new int[] { 3, 3, 10, 10, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
                    pdfTable.SetWidths(colwidth);

                    PdfPCell pdfcell1 = null;

                    // Header cells use the column names in bold white on a blue background.
                    for (int column = 0; column < ds.Tables[0].Columns.Count; column++)
                    {
                        pdfcell1 = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Columns[column].ColumnName, headerFont)));
                        pdfTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfcell1.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfcell1.VerticalAlignment = Element.ALIGN_CENTER;
                        pdfcell1.BackgroundColor = new iTextSharp.text.BaseColor(0, 114, 187);
                        pdfTable.AddCell(pdfcell1);
                    }
                    // Cells fill the table left to right and wrap after the last column, so values
                    // are added row by row. Each value goes through ToString, so numbers and dates
                    // appear in their default text form and DBNull gives an empty cell.
                    for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
                    {
                        for (int column = 0; column < ds.Tables[0].Columns.Count; column++)
                        {
                            pdfcell1 = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Rows[row][column].ToString(), FontFactory.GetFont("Calibri", 11))));
                            pdfTable.AddCell(pdfcell1);
                        }
                    }
                    pdfDoc.Add(pdfTable);
                }

                // Closing the document finishes writing the pages to whatever writer the caller
                // attached.
                pdfDoc.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To Export ERS_T01 Report
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public string ExportERST01Report(string filename, string path)
        {
            // The filter asks for the current date as an Excel daily client report, so
            // ExportERS_T01ReportDT takes the totals path.
            ERS_T01ReportModel reportFilter = new ERS_T01ReportModel();
            reportFilter.StartDate = DateTimeOffset.Now;
            reportFilter.reportType = "Excel";
            reportFilter.IsDailyClientReport = true;

            DataTable dt = new DataTable();
            dt.Clear();
            dt = ExportERS_T01ReportDT(reportFilter);

            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // The table is named here to match the sheet name that ExportERS_T01ReportDTInExcel
            // looks up.
            ds.Tables[0].TableName = "ERS_T01Report";

            XLWorkbook workbook = ExportERS_T01ReportDTInExcel(ds);

            // Path and file name are joined directly, so path needs its own trailing separator.
            // The stamp uses a 12-hour clock with no AM or PM marker, and FileMode.Create replaces
            // any file with the same name.
            string fullFileName = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (var stream = new MemoryStream())
            {

                // The workbook is saved to memory first and then copied to the file in one write.
                workbook.SaveAs(stream);
                var fs = new FileStream(fullFileName, FileMode.Create, FileAccess.Write);
                stream.WriteTo(fs);
                fs.Close();
                stream.Close();
            }

            return fullFileName;
        }

    }
}
