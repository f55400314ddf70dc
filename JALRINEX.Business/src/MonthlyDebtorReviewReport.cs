/*
 * Exports the monthly debtor review as an .xlsx file through the same pipeline as the other
 * reports. Repository rows become a DataTable, then a DataSet table named
 * Monthly_Debtor_Review_Report, then a ClosedXML worksheet of that name. The sheet is styled and
 * saved through a memory stream to a timestamped file whose full path is returned. Row styling
 * covers 16 columns and depends on whether column 2 of the row is blank. Columns carry a mix of
 * currency, percentage and date formats.
 */
using System;
using JALRINEX.Repository;
using System.Linq;
using System.Data;
using JALRINEX.Models;
using ClosedXML.Excel;

namespace JALRINEX.Business
{
    public class MonthlyDebtorReviewReport : IMonthlyDebtorReviewReport
    {
        public IMonthlyDebtorReviewReportRepository Repository { get; set; }

        public MonthlyDebtorReviewReport(IMonthlyDebtorReviewReportRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// Path and filename are joined directly with an underscore and a 12-hour timestamp without
        /// AM/PM, so path needs a trailing separator.
        /// </summary>
        public string ExportMonthlyDebtorReviewReport(string filename, string path)
        {
            var dt = new DataTable();
            dt.Clear();
            dt = ExportZALVOLORDebtorReportDT();
            var ds = new DataSet();
            ds.Tables.Add(dt);
            ds.Tables[0].TableName = "Monthly_Debtor_Review_Report";
            var wb = ExportZALVOLORDebtorReportDTInExcel(ds);

            var fullname = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (var memoryStream = new System.IO.MemoryStream())
            {

                wb.SaveAs(memoryStream);

                // FileMode.Create replaces an existing file with the same generated name.
                var strm = new System.IO.FileStream(fullname, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                memoryStream.WriteTo(strm);
                strm.Close();
                memoryStream.Close();
            }

            return fullname;
        }

        public DataTable ExportZALVOLORDebtorReportDT()
        {
            // The bare throw rethrows the original exception with its stack trace, so callers see
            // repository or conversion failures unchanged.
            try
            {
                return DataTableConvertor.ToDataTable(Repository.GetMonthlyDebtorReviewReport().ToList());
            }
            catch (Exception)
            {
                throw;
            }
          
        }

        public XLWorkbook ExportZALVOLORDebtorReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;

            var wsheet = wb.Worksheets.Worksheet("Monthly_Debtor_Review_Report");

            // Data rows are styled first; the header row is then filled gray.
            FormatNumeriColumns(wsheet, ds);
            wsheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;            
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Rows 2 through Count+1 are the data rows beneath the header; with no records nothing
            // is formatted.
            for (int row = 2; row <= ds.Tables[0].Rows.Count + 1; row++)
            {
                for (int col = 1; col <= 16; col++)
                {
                   if(Worksheet.Cell(row,2).Value.ToString() == "")
                    {
                        Worksheet.Cell(row, col).Style.Fill.SetBackgroundColor(XLColor.White);
                        Worksheet.Cell(row, col).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                        Worksheet.Cell(row, col).Style.Border.SetRightBorderColor(XLColor.Gray);
                    }
                    else
                    {
                        Worksheet.Cell(row, col).Style.Fill.SetBackgroundColor(XLColor.White);                       
                    }

                    
                  
                }

                // Column 2 is numeric and column 3 text; columns 4 to 14 are numeric, and columns
                // 15 and 16 are dates.
                Worksheet.Cell(row, 2).DataType = XLDataType.Number;
                Worksheet.Cell(row, 3).DataType = XLDataType.Text;
                Worksheet.Cell(row, 4).DataType = XLDataType.Number;
                Worksheet.Cell(row, 5).DataType = XLDataType.Number;
                Worksheet.Cell(row, 6).DataType = XLDataType.Number;
                Worksheet.Cell(row, 7).DataType = XLDataType.Number;
                Worksheet.Cell(row, 8).DataType = XLDataType.Number;
                Worksheet.Cell(row, 9).DataType = XLDataType.Number;
                Worksheet.Cell(row, 10).DataType = XLDataType.Number;
                Worksheet.Cell(row, 11).DataType = XLDataType.Number;
                Worksheet.Cell(row, 12).DataType = XLDataType.Number;
                Worksheet.Cell(row, 13).DataType = XLDataType.Number;
                Worksheet.Cell(row, 14).DataType = XLDataType.Number;
                Worksheet.Cell(row, 15).DataType = XLDataType.DateTime;
                Worksheet.Cell(row, 16).DataType = XLDataType.DateTime;


                // Columns 2, 4 and 5 are shown as currency with negatives in parentheses. Columns
                // 11 to 14 are typed numeric but get no explicit format here.
                Worksheet.Cell(row, 2).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";                
                Worksheet.Cell(row, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                // The C# string holds a backslash before %, which Excel treats as a literal
                // percent sign without multiplying by 100. For example, 12.5 displays as 12.50 %,
                // not 1,250.00%. This applies to columns 6 to 10.
                Worksheet.Cell(row, 6).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(row, 7).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(row, 8).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(row, 9).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(row, 10).Style.NumberFormat.Format = "#,##0.00 \\%";
                // In Excel's format language, mm between nothing and dd means month, so columns 15
                // and 16 show month/day/year.
                Worksheet.Cell(row, 15).Style.NumberFormat.Format = "mm/dd/yyyy";
                Worksheet.Cell(row, 16).Style.NumberFormat.Format = "mm/dd/yyyy";

            }
        }
    }
}
