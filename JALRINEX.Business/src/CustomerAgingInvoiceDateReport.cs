/*
 * Builds the customer aging report as an .xlsx file and returns the path it was written to.
 * Repository rows are converted to a DataTable and wrapped in a DataSet under a fixed table name.
 * ClosedXML turns that table into a worksheet with the same name, which is then styled. The
 * workbook is saved to a memory stream, and the stream is copied to a timestamped file. The table
 * name set in the export method must match the name the workbook method looks up.
 */
using System;
using JALRINEX.Repository;
using System.Linq;
using System.Data;
using JALRINEX.Models;
using ClosedXML.Excel;

namespace JALRINEX.Business
{
    public class CustomerAgingInvoiceDateReport : ICustomerAgingInvoiceDateReport 
    {
        public IInvoiceDateAgingRepository Repository { get; set; }
        
        public CustomerAgingInvoiceDateReport(IInvoiceDateAgingRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// The file name is plain concatenation, so path must end with a directory separator. The
        /// stamp is month-day-year, then 12-hour hour-minute-second with no AM/PM marker. Two
        /// exports with the same name and stamp replace each other.
        /// </summary>
        public string ExportCustomerAgingInvoiceDateReport(string filename, string path)
        {
            var dt = new DataTable();
            dt.Clear();
            dt = ExportCustomerAgingInvoiceDateReportDT();
            var ds = new DataSet();
            ds.Tables.Add(dt);
            ds.Tables[0].TableName = "CustomerAgingInvoiceDateReport";
            var wb = ExportCustomerAgingInvoiceDateReportDTInExcel(ds);

            var fullname = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (var memoryStream = new System.IO.MemoryStream())
            {

                // The whole workbook is built in memory first, then copied into the file;
                // FileMode.Create replaces any existing file at that path.
                wb.SaveAs(memoryStream);

                var strm = new System.IO.FileStream(fullname, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                memoryStream.WriteTo(strm);
                strm.Close();
                memoryStream.Close();
            }
        
            return fullname;
        }

        public DataTable ExportCustomerAgingInvoiceDateReportDT()
        {
            // ToList reads all repository rows before conversion, so the table holds a full
            // snapshot.
            return DataTableConvertor.ToDataTable(Repository.GetCustomerAgingByInvoiceDate().ToList());
        }

        public XLWorkbook ExportCustomerAgingInvoiceDateReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            // Adding a DataSet creates one sheet per table, with column headers in row 1 and
            // records from row 2.
            wb.Worksheets.Add(ds);
            // Workbook-wide bold and centring apply to every cell, data rows included, not just
            // the header.
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;

            var wsheet = wb.Worksheets.Worksheet("CustomerAgingInvoiceDateReport");

            // Styles the data rows before the header row is filled gray.
            FormatNumeriColumns(wsheet, ds);
            wsheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;            
            wsheet.Column(6).Width = 16;            
            wsheet.Column(7).Width = 16;
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Row 1 holds headers, so rows 2 to Count+1 are exactly the data rows; for example, 3
            // records gives rows 2, 3 and 4. An empty table skips the loop.
            for (int row = 2; row <= ds.Tables[0].Rows.Count + 1; row++)
            {
                for (int col = 1; col <= 8; col++)
                {
                    // Columns 1 to 8 of each data row get a white fill and a thin gray right
                    // border.
                    Worksheet.Cell(row, col).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(row, col).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(row, col).Style.Border.SetRightBorderColor(XLColor.Gray);
                    Worksheet.Cell(row, col).Style.Fill.SetBackgroundColor(XLColor.White);                    
                }

                Worksheet.Cell(row, 3).DataType = XLDataType.Number;
                Worksheet.Cell(row, 4).DataType = XLDataType.Number;
                Worksheet.Cell(row, 5).DataType = XLDataType.Number;
                Worksheet.Cell(row, 6).DataType = XLDataType.Number;
                Worksheet.Cell(row, 7).DataType = XLDataType.Number;
                Worksheet.Cell(row, 7).DataType = XLDataType.Number;

                // Currency with thousands separators; negatives appear in parentheses, e.g.
                // -1234.5 shows as ($1,234.50).
                Worksheet.Cell(row, 3).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                // The third section, a single space, applies to zero, so zeros in columns 7 and 8
                // show blank instead of $0.00.
                Worksheet.Cell(row, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                Worksheet.Cell(row, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";


            }
        }
    }
}
