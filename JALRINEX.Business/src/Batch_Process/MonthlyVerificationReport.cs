/*
 * Builds the monthly verification report as an Excel file on disk and returns its path.
 * ExportMonthlyVerificationReport gets rows from the repository through
 * ExportMonthlyVerificationReportDT and wraps them in a DataSet whose only table is named
 * "MonthlyVerificationReport". It hands that DataSet to ExportMonthlyVerificationReportDTInExcel,
 * which builds the sheet and calls FormatNumeriColumns to style the data rows and append a totals
 * row of formulas. The sheet lookup by name depends on that table name, so the two must stay in
 * step.
 */
using ClosedXML.Excel;
using JALRINEX.Models;
using JALRINEX.Models.BatchProcessing;
using JALRINEX.Repository;
using JALRINEX.Repository.Common;
using JALRINEX.Repository.CreditMemo;
using JALRINEX.Repository.CreditMemo.Model;
using JALRINEX.Repository.InvoiceDetail;
using Ninject;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using WinSCP;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
/*******************************************
Monthly Verification Report
********************************************/
namespace JALRINEX.Business.Batch_Process
{
    #region MonthlyVerificationReport
    #region Inteface
    /// <summary>
    /// Contract for the verification export, with the repository exposed so the caller or a
    /// container can swap the data source.
    /// </summary>
    public interface IMonthlyVerificationReport
    {
        IMonthlyVerificationReportRepository Repository { get; set; }
        string ExportMonthlyVerificationReport(string filename, string path);
    }
    #endregion

    #region Class
    public class MonthlyVerificationReport : IMonthlyVerificationReport
    {
        public IMonthlyVerificationReportRepository Repository { get; set; }

        public MonthlyVerificationReport(IMonthlyVerificationReportRepository repository)
        {
            Repository = repository;
        }


        /// <summary>
        /// Returns the full path of the written file. The path is joined to the name without a
        /// separator, so the path setting must end with one. The stamp uses "hh", a 12-hour hour
        /// with no AM/PM marker, and FileMode.Create replaces any existing file with the same name.
        /// </summary>
        public string ExportMonthlyVerificationReport(string filename, string path)
        {
            DataTable dt = new DataTable();
            dt.Clear();
            // The table built from the repository replaces the empty one created just above.
            dt = ExportMonthlyVerificationReportDT();

            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // Worksheets.Add(DataSet) names each sheet after its table, and the lookup in
            // ExportMonthlyVerificationReportDTInExcel asks for exactly this name.
            ds.Tables[0].TableName = "MonthlyVerificationReport";
            XLWorkbook wb = ExportMonthlyVerificationReportDTInExcel(ds);
            string finalFileName = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            // The workbook is saved to memory first, and the bytes are then copied into the target
            // file stream.
            using (var stream = new System.IO.MemoryStream())
            {
                wb.SaveAs(stream);
                System.IO.FileStream file = new System.IO.FileStream(finalFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);

                stream.WriteTo(file);
                file.Close();
                stream.Close();
            }

            return finalFileName;
        }

        /// <summary>
        /// Sheet columns follow the property order of the repository rows as converted here, and
        /// FormatNumeriColumns addresses columns 1 to 13 by position, so any change in that order
        /// shifts every format and total.
        /// </summary>
        public DataTable ExportMonthlyVerificationReportDT()
        {
            return DataTableConvertor.ToDataTable(Repository.GetMonthlyVerificationReport().ToList());
        }

        public XLWorkbook ExportMonthlyVerificationReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();

            // The sheet gets a header row in row 1 and data from row 2 on.
            wb.Worksheets.Add(ds);
            // Centered bold text is set at workbook level, so data cells inherit it unless styled
            // otherwise.
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            var Worksheet = wb.Worksheets.Worksheet("MonthlyVerificationReport");

            //Formatting Numeric Columns with 2 decimals.
            FormatNumeriColumns(Worksheet, ds);

            //Setting color for header cells
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;

            return wb;
        }

        /// <summary>
        /// Expects at least 13 columns in a fixed order: E to H as currency (negatives in
        /// parentheses), I, J and M as percentages, and K and L as whole numbers.
        /// </summary>
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // The totals row comes from configuration, but is moved down when needed so that it
            // stays below the last data row with one blank row between. A missing or
            // non-numeric setting throws here.
            int totalRowNum = int.Parse(ConfigurationManager.AppSettings["MonthlyVerificationReportTotalRowNum"]);
            // For example, a setting of 10 with 20 data rows puts data in rows 2 to 21, and
            // Max(10, 23) moves the totals to row 23. With 5 data rows the data fills rows 2 to 6
            // and the totals stay at row 10, so the sums also cover the blank rows 7 to 8.
            totalRowNum = Math.Max(totalRowNum, ds.Tables[0].Rows.Count + 3);
            // tempRow is the last row summed. It sits two rows above the totals, which leaves one
            // blank row before them.
            int tempRow = totalRowNum - 2;

            // The loop starts at row 2 because row 1 holds the headers; with no data rows it does
            // nothing, but the totals row is still written.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                // Setting Background color and right border for all cells(1-13 worksheet columns)
                for (int j = 1; j <= 13; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }
                Worksheet.Cell(i, 5).DataType = XLDataType.Number;
                Worksheet.Cell(i, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 6).DataType = XLDataType.Number;
                Worksheet.Cell(i, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 7).DataType = XLDataType.Number;
                Worksheet.Cell(i, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 8).DataType = XLDataType.Number;
                Worksheet.Cell(i, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 9).DataType = XLDataType.Number;
                // The backslash makes % a literal character, so Excel shows the stored number as
                // it is, without multiplying by 100. The values must already be percentages, for
                // example 12.5 displays as "12.50%".
                Worksheet.Cell(i, 9).Style.NumberFormat.Format = "0.00\\%";

                Worksheet.Cell(i, 10).DataType = XLDataType.Number;
                Worksheet.Cell(i, 10).Style.NumberFormat.Format = "0.00\\%";

                Worksheet.Cell(i, 11).DataType = XLDataType.Number;
                Worksheet.Cell(i, 11).Style.NumberFormat.Format = "0";

                Worksheet.Cell(i, 12).DataType = XLDataType.Number;
                Worksheet.Cell(i, 12).Style.NumberFormat.Format = "0";

                Worksheet.Cell(i, 13).DataType = XLDataType.Number;
                Worksheet.Cell(i, 13).Style.NumberFormat.Format = "0.00\\%";


            }

            //Total Label
            Worksheet.Cell(totalRowNum, 4).Value = "Total";
            Worksheet.Cell(totalRowNum, 4).Style.Font.Bold = true;
            Worksheet.Cell(totalRowNum, 4).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

            //Backorder Invoice Amount
            Worksheet.Cell(totalRowNum, 5).FormulaR1C1 = "=SUM(E2:E" + tempRow.ToString() + ")";
            Worksheet.Cell(totalRowNum, 5).DataType = XLDataType.Number;
            // The third section of the format shows a zero total as a dash.
            Worksheet.Cell(totalRowNum, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalRowNum, 5).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 5).Style.Font.Bold = true;

            //Packed Invoice Amount
            Worksheet.Cell(totalRowNum, 6).FormulaR1C1 = "=SUM(F2:F" + tempRow.ToString() + ")";
            Worksheet.Cell(totalRowNum, 6).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalRowNum, 6).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 6).Style.Font.Bold = true;
          

            //Verified Invoice Amount
            Worksheet.Cell(totalRowNum, 7).FormulaR1C1 = "=SUM(G2:G" + tempRow.ToString() + ")";
            Worksheet.Cell(totalRowNum, 7).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalRowNum, 7).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 7).Style.Font.Bold = true;

            //Invoiced Amount
            Worksheet.Cell(totalRowNum, 8).FormulaR1C1 = "=SUM(H2:H" + tempRow.ToString() + ")";
            Worksheet.Cell(totalRowNum, 8).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(totalRowNum, 8).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 8).Style.Font.Bold = true;


            Worksheet.Cell(totalRowNum, 9).FormulaR1C1 = "=(SUM(H2:H" + tempRow.ToString() + ")/SUM(F2:F" + tempRow.ToString() + "))*100";
            Worksheet.Cell(totalRowNum, 9).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 9).Style.NumberFormat.Format = "0.00\\%";
            Worksheet.Cell(totalRowNum, 9).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 9).Style.Font.Bold = true;

         
            // INVOICED % OVER VERIFIED %
            Worksheet.Cell(totalRowNum, 10).FormulaR1C1 = "=(SUM(H2:H" + tempRow.ToString() + ")/SUM(G2:G" + tempRow.ToString() + "))*100";
            Worksheet.Cell(totalRowNum, 10).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 10).Style.NumberFormat.Format = "0.00\\%";
            Worksheet.Cell(totalRowNum, 10).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 10).Style.Font.Bold = true;

         
            //COUNT OF ORDERS  WITH FORMULA
            Worksheet.Cell(totalRowNum, 11).FormulaR1C1 = "=SUM(K2:K" + tempRow.ToString() + ")";
            Worksheet.Cell(totalRowNum, 11).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 11).Style.NumberFormat.Format = "0";
            Worksheet.Cell(totalRowNum, 11).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 11).Style.Font.Bold = true;


            //COUNT OF INVOICES WITH FORMULA
            Worksheet.Cell(totalRowNum, 12).FormulaR1C1 = "=SUM(L2:L" + tempRow.ToString() + ")";
            Worksheet.Cell(totalRowNum, 12).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 12).Style.NumberFormat.Format = "0";
            Worksheet.Cell(totalRowNum, 12).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 12).Style.Font.Bold = true;
           

            // Count ratio of column L over column K, scaled by 100 in the same way; a zero sum in
            // K gives a division error.
            Worksheet.Cell(totalRowNum, 13).FormulaR1C1 = "=(SUM(L2:L" + tempRow.ToString() + ")/SUM(K2:K" + tempRow.ToString() + "))*100";
            Worksheet.Cell(totalRowNum, 13).DataType = XLDataType.Number;
            Worksheet.Cell(totalRowNum, 13).Style.NumberFormat.Format = "0.00\\% ";
            Worksheet.Cell(totalRowNum, 13).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            Worksheet.Cell(totalRowNum, 13).Style.Font.Bold = true;
          
        }
        #endregion



    }
    #endregion

}
