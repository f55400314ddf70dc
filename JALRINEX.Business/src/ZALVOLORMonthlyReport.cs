/*
 * Builds the monthly report as an Excel file. Rows come from the repository and are turned into a
 * DataTable, which goes into a DataSet. ClosedXML turns the DataSet into a workbook, and the
 * workbook is written to disk under a timestamped name. ExportZALVOLORMonthlyReport drives the
 * process: it calls ExportZALVOLORMonthlyReportDT for the data, then
 * ExportZALVOLORMonthlyReportDTInExcel, which runs FormatNumeriColumns. The table name set before
 * the workbook is built is the key that all later steps use to find the worksheet.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using ClosedXML.Excel;
using JALRINEX.Repository;
using JALRINEX.Models;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    /// <summary>
    /// Report builder whose only shared state is the injected repository; each export call fetches
    /// fresh data and builds a new workbook.
    /// </summary>
    public class ZALVOLORMonthlyReport : IRBCMonthlyReport
    {
        /// <summary>
        /// This is used to get the repository object
        /// </summary>
        public IRBCMonthlyReportRepository Repository { get; set; }
        /// <summary>
        /// This constructor is used to intialize the values
        /// </summary>
        public ZALVOLORMonthlyReport(IRBCMonthlyReportRepository repository)
        {
            // ExportZALVOLORMonthlyReportDT dereferences this property, and it is publicly
            // settable, so it must be non-null before any export runs.
            this.Repository = repository;
        }
        /// <summary>
        /// This function is used to save the ZALVOLOR Monthly Report into excel
        /// </summary>
        ///* Summary : #359 Reports - ZALVOLOR - Monthly  
        /// <param name="filename">To get the file name</param>
        /// <param name="path">To get the url file the path</param>
        public string ExportZALVOLORMonthlyReport(string filename, string path)
        {
            DataTable dt = new DataTable();
            dt.Clear();

            // The empty table created above is replaced by the result of ExportZALVOLORMonthlyReportDT.
            dt = ExportZALVOLORMonthlyReportDT();

            //Creating DataSet to store the above table into 
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // This name has to match the sheet name looked up in ExportZALVOLORMonthlyReportDTInExcel.
            // If the two differ, Worksheet(...) cannot find the sheet.
            ds.Tables[0].TableName = "JALRINEX_BBC_Extract_Monthly";

            // The workbook is built fully in memory before any file is opened, so a failure while
            // building or formatting leaves no partial file behind.
            var xls = ExportZALVOLORMonthlyReportDTInExcel(ds);

            // The name is path and filename joined directly, so path must already end with a
            // directory separator. For example, filename "rep" gives "rep_MMddyyyy-hhmmss.xlsx"
            // with the current time filled in. "hh" is a 12-hour clock with no AM/PM marker, so
            // 01:05:09 and 13:05:09 on the same day produce the same name.
            string path1 = path + filename + "_" + System.DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            using (MemoryStream MyMemoryStream = new MemoryStream())
            {
                // The workbook is serialized to memory first, and the buffer is then copied to
                // disk in one WriteTo call.
                xls.SaveAs(MyMemoryStream);
                // FileMode.Create overwrites an existing file of the same name rather than
                // failing.
                FileStream file = new FileStream(path1, FileMode.Create, FileAccess.Write);
                MyMemoryStream.WriteTo(file);
                file.Close();
                MyMemoryStream.Close();
            }
            // Returns the full path that was written, not only the file name.
            return path1;
        }
        /// <summary>
        /// This function is used to convert ZALVOLOR Monthly Report To DataTable object
        /// </summary>
        ///* Summary : #359 Reports - ZALVOLOR - Monthly
        public DataTable ExportZALVOLORMonthlyReportDT()
        {
            // The query result is materialized with ToList before conversion, so the repository is
            // queried once per call and each list item becomes one DataTable row.
            return DataTableConvertor.ToDataTable(Repository.GetZALVOLORMonthlyReport().ToList());
        }
        /// <summary>
        /// This function is used to convert ZALVOLOR Monthly Report DataTable Into excel
        /// </summary>
        ///* Summary : #359 Reports - ZALVOLOR - Monthly
        public XLWorkbook ExportZALVOLORMonthlyReportDTInExcel(DataSet ds)
        {
            // The workbook gets one worksheet per table in the DataSet, named after the table.
            // Data starts in row 2 because row 1 holds the column headers.
            var xls = new XLWorkbook();
            xls.Worksheets.Add(ds);
            // Center alignment and bold font are set on the workbook style as a whole, not on a
            // single sheet.
            xls.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            xls.Style.Font.Bold = true;

            var worksheet = xls.Worksheets.Worksheet("JALRINEX_BBC_Extract_Monthly");
            // Formatting assumes the data sits in rows 2 through Rows.Count + 1 of this sheet,
            // which holds because the headers take row 1.
            FormatNumeriColumns(worksheet, ds);
            // Only the header row is gray; FormatNumeriColumns sets the data rows in columns 1 to
            // 53 to a white fill.
            worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return xls;
        }

        /// <summary>
        /// This function is used to convert Format the columns values
        /// </summary>
        ///* Summary : #359 Reports - ZALVOLOR - Monthly
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {

            // Starts at 2 to skip the header row and runs to Rows.Count + 1, the last data row.
            // With 3 data rows, i takes the values 2, 3 and 4; with an empty table the loop body
            // never runs.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                // Every cell in columns 1 to 53 gets a white fill and a thin gray right border,
                // whether or not the table has that many columns.
                for(int j = 1; j <= 53; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                    Worksheet.Cell(i, j).Style.Border.RightBorderColor = XLColor.Gray;
                }

                // Currency format: positives show as "$1,234.50" and negatives as "($1,234.50)".
                // With no third section, zero shows as "$0.00".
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
                Worksheet.Cell(i, 15).DataType = XLDataType.Number;
                Worksheet.Cell(i, 15).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 16).DataType = XLDataType.Number;
                Worksheet.Cell(i, 16).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 17).DataType = XLDataType.Number;
                Worksheet.Cell(i, 17).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 18).DataType = XLDataType.Number;
                Worksheet.Cell(i, 18).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 19).DataType = XLDataType.Number;
                Worksheet.Cell(i, 19).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                // Overwrites whatever value the data put in column T with a formula built from the
                // row number. G, H, I, N, O and Q are added; J, L, M and P are subtracted; K and R
                // are not used; S is then subtracted and the total rounded to 2 places. For i = 2
                // with G2 = 100, H2 = 20, S2 = 50 and the rest 0, T2 shows $70.00.
                Worksheet.Cell(i, 20).FormulaR1C1 = "=ROUND(+(G" + i.ToString() + "+H" + i.ToString() + "+I" + i.ToString() + "-J" + i.ToString() + "-L" + i.ToString() + "-M" + i.ToString() + "+N" + i.ToString() + "+O" + i.ToString() + "-P" + i.ToString() + "+Q" + i.ToString() + ")-S" + i.ToString() + ",2)";
                Worksheet.Cell(i, 20).DataType = XLDataType.Number;
                // The third section "-" makes a zero result show as a dash instead of "$0.00".
                Worksheet.Cell(i, 20).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
                Worksheet.Cell(i, 20).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                Worksheet.Cell(i, 21).DataType = XLDataType.Number;
                Worksheet.Cell(i, 21).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 22).DataType = XLDataType.Number;
                Worksheet.Cell(i, 22).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                // Column W is S minus U minus V, rounded to 2 places. For example, S = 500, U =
                // 120 and V = 30 give $350.00, and equal S and U with V = 0 shows "-".
                Worksheet.Cell(i, 23).FormulaR1C1 = "=ROUND(+(S" + i.ToString() + "-U" + i.ToString() + ")-V" + i.ToString() + ",2)";
                Worksheet.Cell(i, 23).DataType = XLDataType.Number;
                Worksheet.Cell(i, 23).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
                Worksheet.Cell(i, 23).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                Worksheet.Cell(i, 24).DataType = XLDataType.Number;
                Worksheet.Cell(i, 24).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 25).DataType = XLDataType.Number;
                Worksheet.Cell(i, 25).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 26).DataType = XLDataType.Number;
                Worksheet.Cell(i, 26).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 27).DataType = XLDataType.Number;
                Worksheet.Cell(i, 27).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 28).DataType = XLDataType.Number;
                Worksheet.Cell(i, 28).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 29).DataType = XLDataType.Number;
                Worksheet.Cell(i, 29).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 30).DataType = XLDataType.Number;
                Worksheet.Cell(i, 30).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 31).DataType = XLDataType.Number;
                Worksheet.Cell(i, 31).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 32).DataType = XLDataType.Number;
                Worksheet.Cell(i, 32).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 33).DataType = XLDataType.Number;
                Worksheet.Cell(i, 33).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 34).DataType = XLDataType.Number;
                Worksheet.Cell(i, 34).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 35).DataType = XLDataType.Number;
                Worksheet.Cell(i, 35).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 36).DataType = XLDataType.Number;
                Worksheet.Cell(i, 36).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 37).DataType = XLDataType.Number;
                Worksheet.Cell(i, 37).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 38).DataType = XLDataType.Number;
                Worksheet.Cell(i, 38).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 39).DataType = XLDataType.Number;
                Worksheet.Cell(i, 39).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                // Column AN starts from S, subtracts AE through AK, adds AL and AM, and rounds to
                // 2 places. For S = 1000, AE = 200, AL = 50 and the rest 0, the result is $850.00.
                // Column S feeds all three computed columns, so moving it changes every formula.
                Worksheet.Cell(i, 40).FormulaR1C1 = "=ROUND(+S" + i.ToString() + "-AE" + i.ToString() + "-AF" + i.ToString() + "-AG" + i.ToString() + "-AH" + i.ToString() + "-AI" + i.ToString() + "-AJ" + i.ToString() + "-AK" + i.ToString() + "+AL" + i.ToString() + "+AM" + i.ToString() + ",2)";
                Worksheet.Cell(i, 40).DataType = XLDataType.Number;
                Worksheet.Cell(i, 40).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
                Worksheet.Cell(i, 40).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                Worksheet.Cell(i, 41).DataType = XLDataType.Number;
                // The doubled backslash in C# becomes "\%" in the format string, so "%" is shown
                // as a literal character and the value is not scaled by 100. A stored 12.5
                // displays as "12.50 %".
                Worksheet.Cell(i, 41).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(i, 42).DataType = XLDataType.Number;
                Worksheet.Cell(i, 42).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 43).DataType = XLDataType.Number;
                Worksheet.Cell(i, 43).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 44).DataType = XLDataType.Number;
                Worksheet.Cell(i, 44).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 45).DataType = XLDataType.Number;
                Worksheet.Cell(i, 45).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 46).DataType = XLDataType.Number;
                Worksheet.Cell(i, 46).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 47).DataType = XLDataType.Number;
                Worksheet.Cell(i, 47).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 48).DataType = XLDataType.Number;
                Worksheet.Cell(i, 48).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 49).DataType = XLDataType.Number;
                Worksheet.Cell(i, 49).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                // Column 50 is skipped, and columns 51 and 52 get the same currency format as the
                // other amount columns. Column 53 gets only the fill and border set above.
                Worksheet.Cell(i, 51).DataType = XLDataType.Number;
                Worksheet.Cell(i, 51).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(i, 52).DataType = XLDataType.Number;
                Worksheet.Cell(i, 52).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
              
            }
        }
}
}
