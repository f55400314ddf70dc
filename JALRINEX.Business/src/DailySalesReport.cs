using ClosedXML.Excel;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace JALRINEX.Business
{
    public class DailySalesReport : IDailySalesReport
    {
        public IDailySalesReportRepository Repository { get; set; }

        public DailySalesReport(IDailySalesReportRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// Writes the workbook to path + filename + "_" + timestamp + ".xlsx" and returns that full
        /// path. The path must end with a separator, because nothing is inserted between it and the
        /// name.
        /// </summary>
        public string ExportDailySalesReport(string filename, string path)
        {

            //Creating DataTable
            DataTable dt = new DataTable();
            dt.Clear();
            // The table is replaced here, so the Clear call above works on a table that is then
            // thrown away.
            dt = ExportDailySalesReportDT();

            //Creating DataSet Object and Adding Tables which are eneterd into dataset  
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);

            //Naming the Table in the above created Dataset.  
            ds.Tables[0].TableName = "Daily_Sales_Report";
            var wb = ExportDailySalesReportDTInExcel(ds);
            // "hh" is a 12-hour clock with no AM/PM, so exports made 12 hours apart on the same
            // day get the same name, and FileMode.Create overwrites the earlier file.
            var fileReturn = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            //Naming the File.  
            using (MemoryStream memoryStream = new MemoryStream())
            {
                //Saving the file into a MemoryStream.  
                //Entire code is for writing data to excel filename  
                wb.SaveAs(memoryStream);

                // The file is closed only on the success path; if WriteTo throws, the handle stays
                // open until finalization.
                FileStream file = new FileStream(fileReturn, FileMode.Create, System.IO.FileAccess.Write);
                memoryStream.WriteTo(file);
                file.Close();
                memoryStream.Close();
            }

            return fileReturn;

        }

        public DataTable ExportDailySalesReportDT()
        {
            return DataTableConvertor.ToDataTable(Repository.GetDailySalesReport().ToList());
        }

        public XLWorkbook ExportDailySalesReportDTInExcel(DataSet ds)
        {
            XLWorkbook wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;

            var Worksheet = wb.Worksheets.Worksheet("Daily_Sales_Report");

            FormatNumeriColumns(Worksheet, ds);
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        /// <summary>
        /// Rows run from 2 to Rows.Count + 1 because row 1 holds the headers. For example, 10 data
        /// rows means rows 2 to 11. Columns 1 to 21 get styled, and columns 18 and 19 are treated
        /// as currency, so the DTO column order must stay fixed.
        /// </summary>
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            //Formatting Numeric Cells for Grand Total column
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                //For Right border

                for (int j = 1; j <= 21; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }

                Worksheet.Cell(i, 18).SetDataType(XLDataType.Number);
                // Negative values are shown in parentheses, for example -1234.5 becomes
                // ($1,234.50).
                Worksheet.Cell(i, 18).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 19).SetDataType(XLDataType.Number);
                Worksheet.Cell(i, 19).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }

    }
}
