/*
 * Writes the general-ledger trial balance to an Excel file. Rows come from the repository through
 * DataTableConvertor, are placed in a one-table DataSet, and become a formatted ClosedXML workbook
 * saved under a time-stamped name. FormatNumeriColumns styles the data cells and adds total
 * formulas at a row position taken from configuration. The table name set in
 * ExportGLTrialBalanceReport must match the sheet name the workbook step looks up.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;

namespace JALRINEX.Business
{
    public class GLTrialBalanceReport:IGLTrialBalanceReport
    {
        public IGLTrialBalanceReportRepository Repository { get; set; }

        public GLTrialBalanceReport(IGLTrialBalanceReportRepository repository)
        {
            this.Repository = repository;
        }

        public string ExportGLTrialBalanceReport(string filename, string path)
        {

            DataTable dt = new DataTable();
            dt.Clear();
            // The table comes from ExportGLTrialBalanceReportDT, replacing the empty table created
            // just above.
            dt = ExportGLTrialBalanceReportDT();

            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            ds.Tables[0].TableName = "GLTrialBalanceReport";

            XLWorkbook workbook = ExportGLTrialBalanceReportDTInExcel(ds);

            // As in the ERS - T01 export, path must end with a separator, and FileMode.Create
            // overwrites a same-named file from an earlier run.
            string fullFileName = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (var stream = new MemoryStream())
            {

                workbook.SaveAs(stream);
                var fs = new FileStream(fullFileName, FileMode.Create, FileAccess.Write);
                stream.WriteTo(fs);

                fs.Close();
                stream.Close();
            }

            return fullFileName;
        }

        public DataTable ExportGLTrialBalanceReportDT()
        {
            // The repository result is turned into a list before conversion, and no filter is
            // applied.
            DataTable dt = DataTableConvertor.ToDataTable(Repository.GetGLTrialBalanceReport().ToList());
            return dt;
        }

        public XLWorkbook ExportGLTrialBalanceReportDTInExcel(DataSet ds)
        {
            XLWorkbook wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General;
            wb.Style.Font.Bold = true;

            // Worksheets.Add names the sheet after the table, so this lookup depends on the name
            // set in ExportGLTrialBalanceReport.
            IXLWorksheet Worksheet = wb.Worksheets.Worksheet("GLTrialBalanceReport");
            FormatNumeriColumns(Worksheet, ds);
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // The total row's position comes from configuration, moved down when the ledger rows
            // would reach it, and a missing setting makes int.Parse throw.
            int TOTAL_ROW_NUM = Math.Max(int.Parse(ConfigurationManager.AppSettings["GLTrialBalanceReportTotalRowNum"]), ds.Tables[0].Rows.Count + 3);
            // The data ends at row count plus one, so the rows-plus-three floor always leaves a
            // blank row above the total. With the setting at 50 and 10 data rows, the total goes
            // in row 50 and sums rows 2 to 48. With 60 data rows, the total moves to row 63 and
            // sums rows 2 to 61.
            int lastRow = TOTAL_ROW_NUM - 2;

            //to format currency and date columns
            for (int colNumber = 2; colNumber <= ds.Tables[0].Rows.Count + 1; colNumber++)
            {
                // Columns 1 to 7 of each data row get a white fill and a dotted gray right border,
                // and columns 4 to 7 are formatted as currency with negatives in parentheses.
                for (int i = 1; i <= 7; i++)
                {
                    Worksheet.Cell(colNumber, i).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(colNumber, i).Style.Border.SetRightBorder(XLBorderStyleValues.Dotted);
                    Worksheet.Cell(colNumber, i).Style.Border.SetRightBorderColor(XLColor.Gray);
                }

                Worksheet.Cell(colNumber, 4).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 5).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 6).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(colNumber, 7).DataType = XLDataType.Number;
                Worksheet.Cell(colNumber, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
            // The column E and F totals sum from row 2 down to lastRow, and the third format
            // section shows a zero total as a dash.
            Worksheet.Cell(TOTAL_ROW_NUM, 5).FormulaR1C1 = "=SUM(E2:E" + lastRow + ")";
            Worksheet.Cell(TOTAL_ROW_NUM, 5).DataType = XLDataType.Number;
            Worksheet.Cell(TOTAL_ROW_NUM, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(TOTAL_ROW_NUM, 5).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General;

            Worksheet.Cell(TOTAL_ROW_NUM, 6).FormulaR1C1 = "=SUM(F2:F" + lastRow + ")";
            Worksheet.Cell(TOTAL_ROW_NUM, 6).DataType = XLDataType.Number;
            Worksheet.Cell(TOTAL_ROW_NUM, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(TOTAL_ROW_NUM, 6).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General;

            Worksheet.Cell(TOTAL_ROW_NUM, 9).FormulaR1C1 = "=E" + TOTAL_ROW_NUM + "-F" + TOTAL_ROW_NUM + "";
            Worksheet.Cell(TOTAL_ROW_NUM, 9).DataType = XLDataType.Number;
            Worksheet.Cell(TOTAL_ROW_NUM, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
            Worksheet.Cell(TOTAL_ROW_NUM, 9).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General;
        }


    }
}
