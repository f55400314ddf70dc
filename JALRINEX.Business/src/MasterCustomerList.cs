/*
 * Exposes the master customer list to callers and turns it into report data, a DataTable, a
 * formatted Excel workbook or a table in a PDF. The filter model passes through to the repository
 * for every query, and both export methods first turn the literal text "null" in five filters into
 * real nulls and clear the DBA flag. For Excel output, ExportMasterCustomerReportDT builds the
 * table, the caller puts it in a DataSet, and ExportMasterCustomerInExcel turns that into a
 * workbook. RenderMasterCustomerInPDF writes the first table of a DataSet into a caller-supplied
 * iTextSharp document, opening and closing it itself.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace JALRINEX.Business
{
    public class MasterCustomerList : BaseBusiness, IMasterCustomerList
    {
        public IMasterCustomerListDetailRepository Repository { get; set; }
        public ICustomerDetail CustomerDetail { get; set; }

        public MasterCustomerList(IMasterCustomerListDetailRepository repository, ICustomerDetail customerDetail)
        {
            this.Repository = repository;
            this.CustomerDetail = customerDetail;
        }

        public IEnumerable<MasterCustomerListModel> GetMasterCustomerList(MasterCustomerSearchModel cust)
        {
            return Repository.GetMasterCustomerFilteredList(cust);
        }

        public ReportExportModel ExportMasterCustomerReport(MasterCustomerSearchModel cust)
        {
            // Filters can arrive as the text "null" rather than a real null, so each of these five
            // is reset to null before the repository sees it; an empty string is left as is.
            cust.Phone = cust.Phone == "null" ? null : cust.Phone;
            cust.CSZ = cust.CSZ == "null" ? null : cust.CSZ;
            cust.RefactorNumber = cust.RefactorNumber == "null" ? null : cust.RefactorNumber;
            cust.CustomerNumber = cust.CustomerNumber == "null" ? null : cust.CustomerNumber;
            cust.Street = cust.Street == "null" ? null : cust.Street;
            cust.IsDba = false; 
            List<MasterCustomerListModel> masterCustomerFilterdList =new List<MasterCustomerListModel>();
            masterCustomerFilterdList.AddRange(Repository.GetMasterCustomerFilteredList(cust));
            // DBA rows are reported under the Id of the record they reference; a DBA row with no
            // ReferenceId gets Id 0 from GetValueOrDefault.
            foreach (MasterCustomerListModel item in masterCustomerFilterdList)
            {
                if (item.IsDBA)
                {
                    item.Id = item.ReferenceId.GetValueOrDefault();
                }
               
            }

            // An Excel request picks rptMasterCustomerList.rdlc and any other report type picks
            // the _PDF layout. The device info sets a 28in by 8.5in page, 0.5in top and bottom
            // margins and 1in side margins.
            return new ReportExportModel
            {
                IsLengthOnly = cust.IsLengthOnly,
                FileName = "Master Customer List",
                ReportType = cust == null ? "Excel" : cust.reportType,
                DataSetName = "dsMasterCustomerList",
                ReportData = masterCustomerFilterdList,
                ReportName = cust == null || cust.reportType == "Excel" ? "rptMasterCustomerList.rdlc" : "rptMasterCustomerList_PDF.rdlc",
                DeviceInfo = @"<DeviceInfo>  <OutputFormat></OutputFormat>  <PageWidth>28in</PageWidth>  <PageHeight>8.5in</PageHeight>  <MarginTop>0.5in</MarginTop>  <MarginLeft>1in</MarginLeft>  <MarginRight>1in</MarginRight>  <MarginBottom>0.5in</MarginBottom></DeviceInfo>"
            };
        }

        public DataTable ExportMasterCustomerReportDT(MasterCustomerSearchModel cust)
        {
            cust.Phone = cust.Phone == "null" ? null : cust.Phone;
            cust.CSZ = cust.CSZ == "null" ? null : cust.CSZ;
            cust.RefactorNumber = cust.RefactorNumber == "null" ? null : cust.RefactorNumber;
            cust.CustomerNumber = cust.CustomerNumber == "null" ? null : cust.CustomerNumber;
            cust.Street = cust.Street == "null" ? null : cust.Street;
            cust.IsDba = false;
            DataTable dtMasterList = null;
            // These properties are left out of the exported table, so its columns are the model's
            // remaining properties.
            List<string> columnsToBeIgnored = new List<string>() {"Id", "ReferenceId", "IsDBA", "MasterCustomerSearch", "MenuAccessLite" };
            // The match is exact and case-sensitive: only "Excel" uses the filtered list, and any
            // other value, null included, uses the repository's export list.
            if (cust.reportType == @"Excel")
            {
               
                dtMasterList = DataTableConvertor.ToDataTable(Repository.GetMasterCustomerFilteredList(cust), columnsToBeIgnored);
            }
            else
            {

                dtMasterList = DataTableConvertor.ToDataTable(Repository.GetMasterCustomerExportList(cust), columnsToBeIgnored);
            }


            return dtMasterList;
        }

        public XLWorkbook ExportMasterCustomerInExcel(DataSet ds)
        {
            XLWorkbook wb = new XLWorkbook();
            // Each table in the DataSet becomes its own worksheet named after the table, so the
            // lookup below needs a table named MasterCustomerList.
            wb.Worksheets.Add(ds);
            // The workbook-wide style centers and bolds every cell, not just the header.
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            IXLWorksheet Worksheet = wb.Worksheets.Worksheet("MasterCustomerList");
            FormatNumeriColumns(Worksheet, ds);
            // Row 1 holds the column names written from the DataTable, so only that row is shaded.
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Data starts on sheet row 2 under the header, so the loop runs to Rows.Count + 1;
            // with 3 data rows it formats rows 2, 3 and 4, and with none it does nothing. The
            // count comes from the first table only.
            for (int i =2;i <= ds.Tables[0].Rows.Count+1; i++)
            {
                // Column 2 is made numeric with no currency format, column 3 is left untouched,
                // and columns 4 through 14 are numeric with a currency format that puts negatives
                // in parentheses, so -5 shows as ($5.00).
                Worksheet.Cell(i, 2).DataType = XLDataType.Number;
                Worksheet.Cell(i, 4).DataType = XLDataType.Number;
                Worksheet.Cell(i, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 5).DataType = XLDataType.Number;
                Worksheet.Cell(i, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 6).DataType = XLDataType.Number;
                Worksheet.Cell(i, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 7).DataType = XLDataType.Number;
                Worksheet.Cell(i, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 8).DataType = XLDataType.Number;
                Worksheet.Cell(i, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 9).DataType = XLDataType.Number;
                Worksheet.Cell(i, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                 Worksheet.Cell(i, 10).DataType = XLDataType.Number;
                Worksheet.Cell(i, 10).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 11).DataType = XLDataType.Number;
                Worksheet.Cell(i, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 12).DataType = XLDataType.Number;
                Worksheet.Cell(i, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 13).DataType = XLDataType.Number;
                Worksheet.Cell(i, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 14).DataType = XLDataType.Number;
                Worksheet.Cell(i, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }

        public void RenderMasterCustomerInPDF(DataSet ds, iTextSharp.text.Document pdfDoc)
        {
            try
            {
                // The method opens and closes the document itself, so the caller passes one that
                // is not yet open and cannot add to it afterward.
                pdfDoc.Open();

                // Adding logo image in pdf
                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.IO.Path.GetFullPath(ConfigurationManager.AppSettings["Logo"]));
                gif.ScaleToFit(240f, 220f);
                gif.SpacingBefore = 10f;
                gif.SpacingAfter = 1f;
                gif.Alignment = Element.ALIGN_LEFT;
                pdfDoc.Add(gif);

                // Adding Report name and orientation to top
                Chunk c = new Chunk("Master Customer List", FontFactory.GetFont("Calibri", 18, Font.BOLD));
                Paragraph name = new Paragraph();
                name.Alignment = Element.ALIGN_CENTER;
                name.Add(c);
                pdfDoc.Add(name);
                Chunk c1 = new Chunk("As of Date :" + DateTime.Now.ToShortDateString(), FontFactory.GetFont("Calibri", 18));
                Paragraph RP = new Paragraph();
                RP.Alignment = Element.ALIGN_RIGHT;
                RP.Add(c1);
                pdfDoc.Add(RP);

                // A paragraph with empty text is added between the header lines and the table.
                Paragraph p = new Paragraph();
                Chunk c2 = new Chunk("", FontFactory.GetFont("Calibri", 18));
                p.Add(c2);
                pdfDoc.Add(p);

                Font ColumnHeadingFont = FontFactory.GetFont("Calibri", 11, Font.BOLD);
                // Adding table to the pdf view
                ColumnHeadingFont.Color = iTextSharp.text.BaseColor.White;
                if (ds.Tables[0] != null)
                {
                    PdfPTable pdftable = new PdfPTable(ds.Tables[0].Columns.Count);
                    pdftable.WidthPercentage = 100;
                    // These are relative column widths. SetWidths needs exactly as many entries as
                    // the table has columns, so the source table must have 22 columns.
                    int[] widths = new int[22] { 10, 5, 5, 5, 5,5,3,3,3,3,3,3,3,3,4,5,3,4,3,10,10,3 };
                    pdftable.SetWidths(widths);
                    PdfPCell pdfcell = null;
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        // Header cells use the DataTable column names in white bold text on a blue
                        // background.
                        pdfcell = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Columns[i].ColumnName, ColumnHeadingFont)));
                        pdftable.DefaultCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                        pdfcell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                        pdfcell.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                        pdfcell.BackgroundColor = new iTextSharp.text.BaseColor(0, 114, 187);
                        pdftable.AddCell(pdfcell);
                    }
                    // Cells are added row by row, and PdfPTable starts a new row after every
                    // column-count cells, so each DataRow fills one table row; every value is
                    // rendered with ToString.
                    for (int rows = 0; rows < ds.Tables[0].Rows.Count; rows++)
                    {
                        for (int column = 0; column < ds.Tables[0].Columns.Count; column++)
                        {
                            pdfcell = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Rows[rows][column].ToString(), FontFactory.GetFont("Calibri", 11))));
                            pdftable.AddCell(pdfcell);
                        } 
                    }
                    pdfDoc.Add(pdftable);
                }
                pdfDoc.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public IEnumerable<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId)
        {
            return Repository.GetDBACustomerList(customerId);
        }
    }
}
