/*
 * Builds the monthly general ledger trial balance as an Excel file through the same chain as the
 * other monthly exports. Repository rows become a DataTable inside a named DataSet, then a styled
 * ClosedXML workbook, which is saved to a timestamped path that is returned. Its formatter also
 * styles five columns, two of them as currency, and writes a totals row placed with help from app
 * configuration.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using System;
using System.Data;
using System.Linq;
using System.Configuration;
using System.IO;

namespace JALRINEX.Business
{
    public class MonthlyGLTrialBalanceReport : IMonthlyGLTrialBalanceReport
    {
        #region Reponsitory Object

        public IMonthlyGLTrialBalanceReportRepository Repository { get; set; }

        #endregion

        public MonthlyGLTrialBalanceReport(IMonthlyGLTrialBalanceReportRepository repository)
        {
            Repository = repository;
        }

        public string ExportMonthlyGLTrialBalanceReport(string filename, string path)
        {
            var dtTbl = new DataTable();
            dtTbl.Clear();
            dtTbl = ExportMonthlyGLTrialBalanceReportDT();
            var dt = new DataSet();
            dt.Tables.Add(dtTbl);
            // This name must match the sheet looked up in
            // ExportMonthlyGLTrialBalanceReportDTInExcel, because the sheet is named after the
            // table.
            dt.Tables[0].TableName = "MonthlyGLTrialBalanceReport";

            var workbook = ExportMonthlyGLTrialBalanceReportDTInExcel(dt);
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

        public DataTable ExportMonthlyGLTrialBalanceReportDT()
        {
            return DataTableConvertor.ToDataTable(Repository.GetMonthlyGLTrialBalanceReport().ToList());
        }

        public XLWorkbook ExportMonthlyGLTrialBalanceReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var worksheet = wb.Worksheets.Worksheet("MonthlyGLTrialBalanceReport");
            FormatNumeriColumns(worksheet, ds);
            worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        /// <summary>
        /// The total row number is read from config; a missing or non-numeric setting throws. It
        /// is moved down when the data rows would otherwise reach the gap row or the total row.
        /// </summary>
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Example: a setting of 40 with 10 data rows gives max(40, 13) = 40, so totals go in
            // row 40 and the sums stop at row 38. With 50 rows the result is 53, with the stop row
            // at 51 (the last data row) and row 52 left blank. Since the total row is at least
            // Count + 3, the stop row always reaches the last data row.
            var totalrow = Math.Max(int.Parse(ConfigurationManager.AppSettings["MonthlyGLTrialBalanceReportTotalRowNum"]), ds.Tables[0].Rows.Count + 3);
            var stoprow = totalrow - 2;
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                for (int j = 1; j <= 5; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                Worksheet.Cell(i, 4).DataType = XLDataType.Number;
                Worksheet.Cell(i, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 5).DataType = XLDataType.Number;
                Worksheet.Cell(i, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
            // Columns D and E are summed from row 2 to stoprow. When the configured row is larger,
            // the range also takes in blank rows below the data, which add nothing.
            Worksheet.Cell(totalrow, 4).FormulaR1C1 = "=SUM(D2:D" + stoprow.ToString() + ")";
            Worksheet.Cell(totalrow, 4).DataType = XLDataType.Number;
            // The third section of the format shows a zero total as a dash instead of $0.00.
            Worksheet.Cell(totalrow, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalrow, 4).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

            Worksheet.Cell(totalrow, 5).FormulaR1C1 = "=SUM(E2:E" + stoprow.ToString() + ")";
            Worksheet.Cell(totalrow, 5).DataType = XLDataType.Number;
            Worksheet.Cell(totalrow, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalrow, 5).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

            // Column 6 of the total row holds D minus E, the difference between the two totals,
            // and it is the only formatted cell in that column.
            Worksheet.Cell(totalrow, 6).FormulaR1C1 = "=D" + totalrow.ToString() + "-E" + totalrow.ToString();
            Worksheet.Cell(totalrow, 6).DataType = XLDataType.Number;
            Worksheet.Cell(totalrow, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalrow, 6).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
        }
    }
}
