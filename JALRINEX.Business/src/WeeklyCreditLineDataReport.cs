using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using System;
using System.Data;
using System.IO;
using System.Linq;


namespace JALRINEX.Business
{
    public class WeeklyCreditLineDataReport: IWeeklyCreditLineDataReport
    {
        public IWeeklyCreditLineDataReportRepository Repository { get; set; }
        public WeeklyCreditLineDataReport(IWeeklyCreditLineDataReportRepository repository)
        {
            this.Repository = repository;
        }
        /// <summary>
        /// The path is joined without a separator, so it must end in one. For example "C:\out\"
        /// plus "Weekly" gives "C:\out\Weekly_03052024-021530.xlsx". The hh format is a 12-hour
        /// clock, so runs twelve hours apart in the same second get the same name.
        /// </summary>
        public string ExportWeeklyCreditLineDataReport(string filename, string path)
        {
            DataTable dt = new DataTable();
            dt.Clear();
            dt = ExportWeeklyCreditLineDataReportDT();
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // This name becomes the worksheet name when the DataSet is added to the workbook, and
            // ExportWeeklyCreditLineDataReportDTInExcel looks the sheet up by this exact name, so
            // the two must match.
            ds.Tables[0].TableName = "Weekly_CreditLine_Data";
            XLWorkbook wb = ExportWeeklyCreditLineDataReportDTInExcel(ds);
            string strfileNameWithFolderPath = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            using (MemoryStream stream = new MemoryStream())
            {
                // The workbook is saved to memory first and then copied to the file;
                // FileMode.Create replaces any file already at that path.
                wb.SaveAs(stream);
                FileStream Fobj = new FileStream(strfileNameWithFolderPath, FileMode.Create, FileAccess.Write);
                stream.WriteTo(Fobj);
                Fobj.Close();
                stream.Close();
            }
            return strfileNameWithFolderPath;
        }
        public System.Data.DataTable ExportWeeklyCreditLineDataReportDT()
        {
            // The rows are materialised with ToList before DataTableConvertor builds the table
            // from them.
            return DataTableConvertor.ToDataTable(this.Repository.GetWeeklyCreditLineDataReport().ToList());
        }
        public XLWorkbook ExportWeeklyCreditLineDataReportDTInExcel(DataSet ds)
        {
            XLWorkbook wb = new XLWorkbook();
            // Adding the DataSet creates a sheet per table, with column names in row 1 and data
            // from row 2. That is why the header fill targets row 1 and the cell formatting starts
            // at row 2.
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var ws = wb.Worksheets.Worksheet("Weekly_CreditLine_Data");
            FormatNumeriColumns(ws, ds);
            ws.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }
        public void FormatNumeriColumns(IXLWorksheet Worksheet, System.Data.DataSet ds)
        {
            // Rows run from 2 to Count + 1 to cover exactly the data rows below the header; with 3
            // data rows it styles rows 2, 3 and 4, and with none the loop does nothing.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                for (int w = 1; w <= 9; w++)
                {
                    Worksheet.Cell(i, w).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, w).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, w).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                // Columns B to H are typed as numbers and shown as dollars with two decimals and
                // negatives in parentheses, so -1234.5 displays as ($1,234.50).
                Worksheet.Cell(i, 2).DataType = XLDataType.Number;
                Worksheet.Cell(i, 2).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 3).DataType = XLDataType.Number;
                Worksheet.Cell(i, 3).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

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

                // Availability is the lesser of B and C, minus D, rounded to cents. For example,
                // min(500, 800) - 300 gives 200.00. The third format section shows zero as a dash.
                Worksheet.Cell(i, 9).FormulaA1 = "=ROUND(MIN(B" + i.ToString() + ",C" + i.ToString() + ")-D" + i.ToString() + ",2)";
                Worksheet.Cell(i, 9).DataType = XLDataType.Number;
                Worksheet.Cell(i, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";

                // Reading Value evaluates the formula just set, so a row where min(300, 800) - 500
                // gives -200.00 is drawn in red; Convert.ToDecimal needs that result to be
                // numeric.
                if (Convert.ToDecimal(Worksheet.Cell(i, 9).Value) < 0)
                {
                    Worksheet.Cell(i, 9).Style.Font.SetFontColor(XLColor.Red);
                }
                Worksheet.Cell(i, 9).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            }
        }
    }
}
