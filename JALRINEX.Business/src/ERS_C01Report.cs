/*
 * Produces the ERS_C01 report as rows, as an RDLC export model, as an Excel workbook and as a PDF
 * table. ExportERS_C01ReportDT turns repository rows into a DataTable without the excluded
 * columns. It picks the list model for "Excel" and the export model otherwise.
 * ExportERS_C01ReportDTInExcel loads a DataSet into a ClosedXML workbook, and FormatNumeriColumns
 * then styles cells by fixed column positions. RenderERS_CO1ReportInPDF writes the first table
 * into an iTextSharp document under a logo and title. ExportERSC01Report chains the DataTable and
 * workbook steps for the current date and saves an .xlsx file. The fixed column numbers and the 35
 * PDF widths depend on the table's column layout.
 */
using JALRINEX.Business.Common;
using JALRINEX.Common;
using JALRINEX.Repository;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

namespace JALRINEX.Business
{
    public class ERS_C01Report : IERS_C01Report
    {
        public IERS_C01ReportRepository Repository { get; set; }
        public ERS_C01Report(IERS_C01ReportRepository repository) {
            this.Repository = repository;
        }
        public IEnumerable<Models.ERS_C01ReportListModel> GetERS_C01Report(Models.ERS_C01ReportModel reportFilter)  {
            return Repository.GetERS_C01Report(reportFilter);
        }
        public Models.ReportExportModel ExportERS_C01Report(Models.ERS_C01ReportModel search)
        {
            try
            {
                // "Excel" is stored as null on the caller's object before the repository call, and
                // the ReportType below maps null back to "Excel". So both null and "Excel" export
                // as "Excel", while "PDF" stays "PDF". Passing this same object to
                // ExportERS_C01ReportDT afterwards would take its non-Excel branch.
                search.reportType = search.reportType == "Excel" ? null : search.reportType;
                List<Models.ReportParametersModel> lstParameters = new List<Models.ReportParametersModel>();
                // The start date becomes an MM/dd/yyyy string, or an empty string when no date is
                // set.
                lstParameters.Add(new Models.ReportParametersModel { ParamaterName = "startDate", Value = search.StartDate != null ? search.StartDate.Value.ToString("MM/dd/yyyy") : "" });

                    // The page is 37in wide and 8.5in high with quarter-inch margins on all sides,
                    // which leaves room for the report's many columns.
                    var reportExport = new Models.ReportExportModel
                    {
                        FileName = "ERS_C01Report",
                        ReportType = search.reportType == null ? "Excel" : search.reportType,
                        ReportData = Repository.GetERS_C01Report(search),
                        ReportParametersCollection = lstParameters,
                        DataSetName = "ERS_C01DataSet",
                        ReportName = search.reportType == null || search.reportType == "Excel" ? "rptERS_C01Report.rdlc" : "rptERS_C01Report.rdlc",
                        DeviceInfo = "<DeviceInfo>" +
                                      "  <OutputFormat></OutputFormat>" +
                                      "  <PageWidth>37in</PageWidth>" +
                                      "  <PageHeight>8.5in</PageHeight>" +
                                      "  <MarginTop>0.25in</MarginTop>" +
                                      "  <MarginLeft>0.25in</MarginLeft>" +
                                      "  <MarginRight>0.25in</MarginRight>" +
                                      "  <MarginBottom>0.25in</MarginBottom>" +
                                      "</DeviceInfo>",
                    };

                    return reportExport;
            }
            catch (Exception)
            {

                throw;
            }

        }

        public DataTable ExportERS_C01ReportDT(Models.ERS_C01ReportModel reportFilter)
        {
            DataTable ds = null;
            
            // Several names appear in two spellings, such as "ChargeBackMTD" and "ChargeBack MTD",
            // so the column is dropped under either name.
            List<string> excludedColumns = new List<string>() { 
                "ClientId", "ParticipantId","AccountExeId","LoanTypeId","Recourse","MenuAccessLite","ERS_C01ReportSearch",
                "LoanType","SubLoanSetupId","CustomerId","AccountExecutive","Account Executive","ParticipantName","Participant Name",
                "ChargeBackMTD","ChargeBack MTD","Fees MTD","FeesMTD","RecourseNonRecourse","Recourse/NonRecourse"
            };

            // Only the exact value "Excel" reads the list rows. Any other value, including null,
            // reads the separate export rows with their own model.
            if (reportFilter.reportType == "Excel")
            {
                ds = DataTableConvertor.ToDataTable<Models.ERS_C01ReportListModel>(Repository.GetERS_C01Report(reportFilter), excludedColumns);
            }
            else {
                ds = DataTableConvertor.ToDataTable<Models.ERS_C01ExportReportModel>(Repository.GetERS_C01ExportReport(reportFilter), excludedColumns);
            }
            
            return ds;
        }
        public XLWorkbook ExportERS_C01ReportDTInExcel(DataSet ds)
        {

            XLWorkbook wb = new XLWorkbook();  

            // Each table in the DataSet becomes a worksheet, and the lookup below finds the sheet
            // by name. A table must therefore be named "ERS_C01Report", as ExportERSC01Report
            // names it, or the lookup fails.
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var ws = wb.Worksheets.Worksheet("ERS_C01Report");
            FormatNumeriColumns(ws, ds);
          // Row 1 is the header row written from the column names.
          ws.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet , DataSet ds)
        {
            // Data starts at row 2, below the header. With 3 data rows, i runs 2, 3, 4. All
            // styling uses fixed 1-based column positions, so reordering or removing columns moves
            // each format onto a different column.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                // Every data cell in columns 1 to 35 gets a white fill and a thin gray right
                // border, which covers the full 35-column layout.
                for (int j = 1; j <= 35; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                Worksheet.Cell(i, 7).DataType = XLDataType.Number;
                // The escaped percent sign is shown as literal text, so Excel does not multiply by
                // 100. A stored 12.5 displays as "12.50 %".
                Worksheet.Cell(i, 7).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(i, 10).DataType = XLDataType.Number;
                Worksheet.Cell(i, 10).Style.NumberFormat.Format = "#,##0.00 \\%";

                // apply format date columns
                Worksheet.Cell(i, 25).DataType = XLDataType.DateTime;
                // Columns 25 and 26 hold dates.
                Worksheet.Cell(i, 25).Style.NumberFormat.Format = "mm/dd/yyyy";

                Worksheet.Cell(i, 26).DataType = XLDataType.DateTime;
                Worksheet.Cell(i, 26).Style.NumberFormat.Format = "mm/dd/yyyy";

                Worksheet.Cell(i, 5).DataType = XLDataType.Number;
                // Columns 4–6, 8, 9, 11–18, 20 and 27–35 are currency. Negative values appear in
                // parentheses, so -1234.5 displays as ($1,234.50). Columns 1–3, 19 and 21–24 keep
                // their default format.
                Worksheet.Cell(i, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 6).DataType = XLDataType.Number;
                Worksheet.Cell(i, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 4).DataType = XLDataType.Number;
                Worksheet.Cell(i, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 8).DataType = XLDataType.Number;
                Worksheet.Cell(i, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 9).DataType = XLDataType.Number;
                Worksheet.Cell(i, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
               
                Worksheet.Cell(i, 11).DataType = XLDataType.Number;
                Worksheet.Cell(i, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 12).DataType = XLDataType.Number;
                Worksheet.Cell(i, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 13).DataType = XLDataType.Number;
                Worksheet.Cell(i, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 14).DataType = XLDataType.Number;
                Worksheet.Cell(i, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 15).DataType = XLDataType.Number;
                Worksheet.Cell(i, 15).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 16).DataType = XLDataType.Number;
                Worksheet.Cell(i, 16).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";


                Worksheet.Cell(i, 17).DataType = XLDataType.Number;
                Worksheet.Cell(i, 17).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 18).DataType = XLDataType.Number;
                Worksheet.Cell(i, 18).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 20).DataType = XLDataType.Number;
                Worksheet.Cell(i, 20).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 27).DataType = XLDataType.Number;
                Worksheet.Cell(i, 27).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 28).DataType = XLDataType.Number;
                Worksheet.Cell(i, 28).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 29).DataType = XLDataType.Number;
                Worksheet.Cell(i, 29).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 32).DataType = XLDataType.Number;
                Worksheet.Cell(i, 32).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 33).DataType = XLDataType.Number;
                Worksheet.Cell(i, 33).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 34).DataType = XLDataType.Number;
                Worksheet.Cell(i, 34).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";


                Worksheet.Cell(i, 35).DataType = XLDataType.Number;
                Worksheet.Cell(i, 35).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 30).DataType = XLDataType.Number;
                Worksheet.Cell(i, 30).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 31).DataType = XLDataType.Number;
                Worksheet.Cell(i, 31).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }

        }

        public void RenderERS_CO1ReportInPDF(DataSet ds,iTextSharp.text.Document pdfDoc)
        {
            try
            {
                // A PdfWriter must already be attached to pdfDoc. This method opens the document
                // and closes it at the end, so the same Document cannot be used again afterwards.
                pdfDoc.Open();

                //insert logo
                Image jpg = Image.GetInstance(System.IO.Path.GetFullPath(ConfigurationManager.AppSettings["Logo"]));
                // The logo path comes from the "Logo" app setting and is resolved against the
                // current directory. ScaleToFit keeps the image's aspect ratio within 240 by 220
                // points.
                jpg.ScaleToFit(240f, 220f);
                jpg.SpacingBefore = 10;
                jpg.SpacingAfter = 1;
                jpg.Alignment = Element.ALIGN_LEFT;
                
                pdfDoc.Add(jpg);

                Chunk c = new Chunk("ERS - C01 Report", FontFactory.GetFont("Calibri", 18, Font.BOLD));
                Paragraph p = new Paragraph();
                p.Alignment = Element.ALIGN_CENTER;
                p.Add(c);
                pdfDoc.Add(p);


                c = new Chunk("As of Date :" + DateTime.Now.ToShortDateString(), FontFactory.GetFont("Calibri", 18));
                p = new Paragraph();
                p.Alignment = Element.ALIGN_RIGHT;
                p.Add(c);
                pdfDoc.Add(p);

                p = new Paragraph();
                // An empty paragraph acts as a spacer between the date line and the table.
                c = new Chunk("", FontFactory.GetFont("Calibri", 18));
                p.Add(c);
                pdfDoc.Add(p);

                Font font = FontFactory.GetFont("Calibri", 11, Font.BOLD);
                font.Color = BaseColor.White;
                if (ds.Tables[0] != null)
                {
                    PdfPTable pdfPTable = new PdfPTable(ds.Tables[0].Columns.Count);
                    pdfPTable.WidthPercentage = 100;
                    // These 35 relative widths must match the table's column count, or SetWidths
                    // throws. The first and third columns get 10 units and the rest get 8.
                    int[] widths = new int[] { 10, 8, 10, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8 };
                    pdfPTable.SetWidths(widths);
                    PdfPCell pdfPCell = null;
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        pdfPCell = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Columns[i].ColumnName, font)));
                        pdfPTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfPCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfPCell.VerticalAlignment = Element.ALIGN_CENTER;
                        // Header cells use white bold text on a blue background.
                        pdfPCell.BackgroundColor = new BaseColor(0, 114, 187);
                        pdfPTable.AddCell(pdfPCell);
                    }

                    for (var rowNo = 0; rowNo < ds.Tables[0].Rows.Count; rowNo++)
                    {
                        for (var col = 0; col < ds.Tables[0].Columns.Count; col++)
                        {
                            // Cells fill the table left to right, so adding exactly Columns.Count
                            // cells per row keeps the rows aligned. A DBNull value prints as an
                            // empty string.
                            pdfPCell = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Rows[rowNo][col].ToString(), FontFactory.GetFont("Calibri", 11))));
                            pdfPTable.AddCell(pdfPCell);
                        }
                    }
                    pdfDoc.Add(pdfPTable);
                }


                pdfDoc.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string ExportERSC01Report(string filename, string path)
        {
            Models.ERS_C01ReportModel reportFilter = new Models.ERS_C01ReportModel();
            // Uses the current moment as start date and "Excel" as the type, so the list rows and
            // the Excel formatting layout apply.
            reportFilter.StartDate = DateTimeOffset.Now;
            reportFilter.reportType = "Excel";

            DataTable dtReport = new DataTable();
            dtReport.Clear();

            dtReport = this.ExportERS_C01ReportDT(reportFilter);
            DataSet ds = new DataSet();
            ds.Tables.Add(dtReport);
            ds.Tables[0].TableName = "ERS_C01Report";
            var pxlWorkbook = ExportERS_C01ReportDTInExcel(ds);
            
            // The path argument is joined directly to the file name, so it must end in a path
            // separator. FileMode.Create overwrites any file with the same name.
            var outputfilePath = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            using (System.IO.MemoryStream myMemoryStream = new System.IO.MemoryStream())
            {
                // The workbook is saved to memory first and then copied to the file in one write.
                pxlWorkbook.SaveAs(myMemoryStream);
                System.IO.FileStream file = new System.IO.FileStream(outputfilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                myMemoryStream.WriteTo(file);
                file.Close();
                myMemoryStream.Close();
            }
            
            return outputfilePath;
        }
    }
}
