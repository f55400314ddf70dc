/*
 * Exports the monthly loan balance review as an Excel file through the same chain as the other
 * monthly exports. Repository rows become a DataTable, which is wrapped in a DataSet whose table
 * name becomes the sheet name. The sheet is styled by FormatNumeriColumns and saved to a
 * timestamped file under path. The repository sits in a private readonly field that only the
 * constructor sets.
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
    public class MonthlyLoanBalanceReviewReport : IMonthlyLoanBalanceReviewReport
    {
        #region Reponsitory Object

        private readonly IMonthlyLoanBalanceComparisonRepository _repository;
        #endregion
        public MonthlyLoanBalanceReviewReport(IMonthlyLoanBalanceComparisonRepository repository)
        {
            _repository = repository;
        }


        public string ExportMonthlyLoanBalanceReviewReport(string filename, string path)
        {
            var dtTbl = new DataTable();
            dtTbl.Clear();
            dtTbl = ExportZALVOLORMonthEndBalanceReportDT();
            var dt = new DataSet();
            dt.Tables.Add(dtTbl);
            dt.Tables[0].TableName = "Monthly_LoanBalance_Report";

            var workbook = ExportZALVOLORMonthEndBalanceReportDTInExcel(dt);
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

        public DataTable ExportZALVOLORMonthEndBalanceReportDT()
        {
            try
            {
                // ToList pulls every row before the conversion. The catch rethrows the original
                // exception unchanged.
                return DataTableConvertor.ToDataTable(_repository.GetMonthlyLoanBalanceReviewReport().ToList());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public XLWorkbook ExportZALVOLORMonthEndBalanceReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var worksheet = wb.Worksheets.Worksheet("Monthly_LoanBalance_Report");
            FormatNumeriColumns(worksheet, ds);
            worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Rows 2 to Rows.Count + 1 are the data rows under the header, and every cell in
            // columns 1 to 16 gets a white fill. The thin gray right border is added only on rows
            // whose column 2 reads as empty text. That test depends on the row alone, so it gives
            // the same answer for all 16 columns.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                for (int j = 1; j <= 16; j++)
                {
                    if (Worksheet.Cell(i, 2).Value.ToString() == "")
                    {
                        Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                        Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                        Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                    }
                    else
                        Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                }

                // Column 2 is typed as a date shown month/day/year, column 3 as text, and columns
                // 4 to 8 as currency with negatives in parentheses. Columns 9 to 16 get only the
                // fill and borders set above.
                Worksheet.Cell(i, 2).DataType = XLDataType.DateTime;
                Worksheet.Cell(i, 3).DataType = XLDataType.Text;
                Worksheet.Cell(i, 4).DataType = XLDataType.Number;
                Worksheet.Cell(i, 5).DataType = XLDataType.Number;
                Worksheet.Cell(i, 6).DataType = XLDataType.Number;
                Worksheet.Cell(i, 7).DataType = XLDataType.Number;
                Worksheet.Cell(i, 8).DataType = XLDataType.Number;
                Worksheet.Cell(i, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 2).Style.NumberFormat.Format = "mm/dd/yyyy";
            }
        }
    }
}
