/*
 * Exports the monthly sales report to an Excel file on disk. The repository's rows become a
 * DataTable, which is placed in a named DataSet. ClosedXML turns the DataSet into a styled
 * worksheet, and the workbook is written under the given path. ExportMonthlySalesReport returns
 * the full path of the written file.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Common;
using System;
using System.IO;
using System.Linq;
using System.Data;
using ClosedXML.Excel;

namespace JALRINEX.Business
{
    public class MonthlySalesReport : IMonthlySalesReport
    {
        public IMonthlySalesReportRepository Repository { get; set; }
        public MonthlySalesReport(IMonthlySalesReportRepository repository)
        {
            this.Repository = repository;
        }
        public string ExportMonthlySalesReport(string filename,string path)
        {
            DataTable dt = ExportMonthlySalesReportDT();

            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // The table name becomes the worksheet name. ExportMonthlySalesReportDTInExcel finds
            // the sheet by this exact string, so both strings must change together.
            ds.Tables[0].TableName = "Monthly_Sales_Report";
            XLWorkbook wb = ExportMonthlySalesReportDTInExcel(ds);

            // The 12-hour "hh" has no AM/PM marker, so exports made twelve hours apart in the same
            // day get the same name, and FileMode.Create overwrites the earlier one. For example,
            // 3:05:09 PM on March 7 gives "_03072024-030509.xlsx".
            string filePath = path + filename + "_" + System.DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            // The workbook is saved to memory first and then copied into a file opened with
            // FileMode.Create, which replaces any existing file at that path. The path is joined
            // by plain concatenation, so it needs its own trailing separator.
            using (MemoryStream stream = new MemoryStream())
            {

                wb.SaveAs(stream);
                FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                stream.WriteTo(file);
                file.Close();
                stream.Close();
            }
            return filePath;
        }
        public DataTable ExportMonthlySalesReportDT()
        {
            return DataTableConvertor.ToDataTable<MonthlySalesReportListModel>(Repository.GetMonthlySalesReport().ToList());

        }
        public XLWorkbook ExportMonthlySalesReportDTInExcel(System.Data.DataSet ds)
        {
            XLWorkbook wb = new XLWorkbook();
            // Adding a DataSet creates one sheet per table, with column headers in row 1 and data
            // from row 2. The workbook-wide style then centers and bolds text by default.
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var Worksheet = wb.Worksheets.Worksheet("Monthly_Sales_Report");
            FormatNumeriColumns(Worksheet, ds);
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;


            return wb;
        }
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Rows run from 2 to Rows.Count + 1, which covers exactly the data rows below the
            // header. With 3 data rows, i takes 2, 3 and 4. Each of columns 1 to 21 gets a white
            // fill and a thin gray right border.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                for (int j = 1; j <= 21; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);

                }
                    // Columns 18 and 19 show currency with two decimals and negatives in
                    // parentheses, so -1234.5 displays as ($1,234.50). Which fields land in these
                    // columns depends on the DataTable's column order.
                    Worksheet.Cell(i, 18).DataType = XLDataType.Number;
                    Worksheet.Cell(i, 18).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                    Worksheet.Cell(i, 19).DataType = XLDataType.Number;
                    Worksheet.Cell(i, 19).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                }
            

        }
    }
}
