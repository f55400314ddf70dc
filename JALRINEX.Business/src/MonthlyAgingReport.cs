/*
 * Writes the monthly AR aging and customer aging reports as Excel files with ClosedXML. Each runs
 * the same chain: repository rows become a DataTable, which is named and wrapped in a DataSet. The
 * DataSet then becomes a styled workbook, which is saved through a memory stream to a timestamped
 * file whose full path is returned. The table name set in each export method must match the sheet
 * its DTInExcel method looks up, because the sheet takes the table's name.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using System;
using System.IO;
using System.Linq;
using System.Data;

namespace JALRINEX.Business
{
    public class MonthlyAgingReport : IMonthlyAgingReport
    {

        #region Reponsitory Object

        public IMonthlyAgingReportRepository Repository { get; set; }

        #endregion

        public MonthlyAgingReport(IMonthlyAgingReportRepository repository)
        {
            Repository = repository;
        }

        public string ExportMonthlyARAgingReport(string filename, string path)
        {
            var dtTbl = new DataTable();
            dtTbl.Clear();
            dtTbl = ExportMonthlyARAgingReport();
            var dt = new DataSet();
            dt.Tables.Add(dtTbl);
            dt.Tables[0].TableName = "Monthly_ARAging_Report";

            var workbook = ExportMonthlyARAgingReportDTInExcel(dt);
            // path is joined with no separator, so it must end in one. For example, "reports/"
            // plus "aging" gives reports/aging_ followed by the stamp and .xlsx. The stamp has
            // second resolution and a 12-hour hour, and FileMode.Create replaces any file already
            // at that name.
            var destination = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The whole workbook is serialised into memory first and then copied to the file
                // in one write.
                workbook.SaveAs(memoryStream);
                var fsDest = new FileStream(destination, FileMode.Create, FileAccess.Write);
                memoryStream.WriteTo(fsDest);
                fsDest.Close();
                memoryStream.Close();
            }
            return destination;
        }

        public DataTable ExportMonthlyARAgingReport()
        {
            return DataTableConvertor.ToDataTable(Repository.GetMonthlyARAgingReport().ToList());
        }

        public XLWorkbook ExportMonthlyARAgingReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            // Adding the DataSet creates one sheet per table, named after that table, with headers
            // in row 1 and data starting at row 2. The centered bold style covers the whole
            // workbook, and row 1 is then filled gray.
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var worksheet = wb.Worksheets.Worksheet("Monthly_ARAging_Report");
            FormatNumeriColumns(worksheet, ds);
            worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {

            // Data rows run from 2 to Rows.Count + 1, so 10 rows means rows 2 to 11, and an empty
            // table formats nothing. Columns 1 to 3 get a white fill and a thin gray right border.
            // Column 3 shows currency with negatives in parentheses, so -1234.5 displays as
            // ($1,234.50).
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                Worksheet.Cell(i, 3).DataType = XLDataType.Number;
                Worksheet.Cell(i, 3).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }

        public string ExportMonthlyCustomerAgingReport(string filename, string path)
        {
            var dtTbl = new DataTable();
            dtTbl.Clear();
            dtTbl = ExportMonthlyCustomerAgingReport();
            var dt = new DataSet();
            dt.Tables.Add(dtTbl);
            dt.Tables[0].TableName = "Monthly_CustomerAging_Report";

            var workbook = ExportMonthlyCustomerAgingReportDTInExcel(dt);
            var destination = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (MemoryStream memoryStream = new MemoryStream())
            {
                workbook.SaveAs(memoryStream);
                var fsDest = new FileStream(destination, FileMode.Create, FileAccess.Write);
                memoryStream.WriteTo(fsDest);
                fsDest.Close();
                memoryStream.Close();
            }
            return destination;
        }

        public DataTable ExportMonthlyCustomerAgingReport()
        {
            return DataTableConvertor.ToDataTable(Repository.GetMonthlyCustomerAgingReport().ToList());
        }

        public XLWorkbook ExportMonthlyCustomerAgingReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var worksheet = wb.Worksheets.Worksheet("Monthly_CustomerAging_Report");
            FormatNumericColumns(worksheet, ds);
            worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        public void FormatNumericColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Uses the same row range as the AR formatter, but only two columns are styled and
            // column 2 carries the currency format.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                Worksheet.Cell(i, 2).DataType = XLDataType.Number;
                Worksheet.Cell(i, 2).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }
    }
}
