/*
 * Builds one formatted Excel workbook from the repository's ZALVOLOR rows, writes it to disk and
 * returns the file path. ExportZALVOLORReport drives the flow: ExportZALVOLORReportDT turns the
 * row list into a DataTable, and the table is wrapped in a DataSet under a fixed sheet name.
 * ExportZALVOLORReportDTInExcel then builds and styles the workbook, and FormatNumeriColumns
 * applies per-column number formats and three row formulas. That formatting addresses cells by
 * fixed column numbers, so it depends on the table's column order matching those positions.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace JALRINEX.Business
{
    /// <summary>
    ///  This class generates ZALVOLOR Report using  DATATABLE/DATASET/ClosedXML class methods of the ZALVOLOR Report.
    /// </summary>
    public class ZALVOLORReport : IRBCReport
    {
        /// <summary>
        /// Source of the report rows; it is supplied through the constructor and read only by
        /// ExportZALVOLORReportDT.
        /// </summary>
        public IRBCReportRepository Repository { get; set; }

        public ZALVOLORReport(IRBCReportRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        ///  This method is used for generate ZALVOLOR Report.
        /// </summary>
        public string ExportZALVOLORReport(string filename, string path)
        {
            DataTable tbl = new DataTable();
            tbl.Clear();
            tbl = ExportZALVOLORReportDT();
            DataSet ds = new DataSet();
            // This must stay the first table in the set, because the workbook styling and
            // FormatNumeriColumns both read Tables[0].
            ds.Tables.Add(tbl);
            // This sheet name must match the one looked up in ExportZALVOLORReportDTInExcel, otherwise
            // Worksheet() there finds no sheet.
            ds.Tables[0].TableName = "JALRINEX_BBC_Extract";
            XLWorkbook wb = ExportZALVOLORReportDTInExcel(ds);
            // The path is a plain concatenation, so path must already end with a directory
            // separator; the file name gets an underscore, a month-day-year and hour-minute-second
            // stamp and the .xlsx extension, giving a shape like path +
            // "Report_MMddyyyy-hhmmss.xlsx".
            string filepath = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The workbook is serialized to memory first and then copied to the file in one
                // write; FileMode.Create replaces any existing file at the same path.
                wb.SaveAs(memoryStream);
                FileStream file = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                memoryStream.WriteTo(file);
                file.Close();
                memoryStream.Close();
            }
            // Callers get the full generated path, timestamp included, because they cannot predict
            // it.
            return filepath;
        }

        /// <summary>
        /// This method is used to convert List<ZALVOLORReportListModel> into Datatable to export excel file
        /// </summary>
        public DataTable ExportZALVOLORReportDT()
        {
            // The list is materialized with ToList before DataTableConvertor turns it into the
            // table; the column order of that table is what the fixed column numbers in
            // FormatNumeriColumns rely on.
            return DataTableConvertor.ToDataTable<ZALVOLORReportListModel>(Repository.GetZALVOLORReport().ToList());
        }

        /// <summary>
        /// this method is used to format ClosedXML Excel sheet
        /// </summary>
        /// <param name="ds">Data Set</param>
        public XLWorkbook ExportZALVOLORReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            // ClosedXML adds one worksheet per DataTable in the set, named from its TableName,
            // with the column names in row 1 and the data from row 2 on, which is why the row
            // formatting starts at row 2.
            wb.Worksheets.Add(ds);

            //align
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

            //bold header
            wb.Style.Font.Bold = true;

            // The lookup by name returns the sheet added above, and the column formatting goes to
            // that one sheet only.
            var ws = wb.Worksheets.Worksheet("JALRINEX_BBC_Extract");
            FormatNumeriColumns(ws, ds);
            //Header Row Style color
            ws.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            // The workbook is returned unsaved; ExportZALVOLORReport is what writes it out.
            return wb;
        }
        /// <summary>
        /// Styles every data row of the sheet: a white fill and a thin gray right border on columns
        /// 1 through 59, number formats on columns 7 (G) through 57 (BE), and rounded formulas in
        /// columns 20 (T), 23 (W) and 40 (AN). The column numbers here and the cell letters in the
        /// formulas are fixed, so adding, removing or reordering report columns shifts every one of
        /// them.
        /// </summary>
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Row 1 holds the headers, so data rows run from 2 to Rows.Count + 1; with 3 data rows
            // rad takes 2, 3 and 4, and with none the loop body never runs.
            for (int rad = 2; rad <= ds.Tables[0].Rows.Count + 1; rad++)
            {

                // The fill and border go on 59 columns in each data row, whatever the table's
                // width.
                for (int cad = 1; cad <= 59; cad++)
                {
                    Worksheet.Cell(rad, cad).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(rad, cad).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(rad, cad).Style.Border.SetRightBorderColor(XLColor.Gray);

                }

                // Columns 7 to 19 (G to S) are marked numeric and get a currency format whose
                // second section shows negatives in parentheses, so -1234.5 displays as
                // ($1,234.50).
                Worksheet.Cell(rad, 7).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 8).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 9).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 10).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 10).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 11).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 12).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 13).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 14).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 15).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 15).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 16).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 16).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 17).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 17).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 18).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 18).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 19).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 19).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                // Column T is G+H+I-J-L-M+N+O-P+Q less S, rounded to two places, with K and R left
                // out. For row 2 the text is =ROUND(+(G2+H2+I2-J2-L2-M2+N2+O2-P2+Q2)-S2,2), and
                // the row number is spliced into every reference so each row reads only its own
                // cells.
                Worksheet.Cell(rad, 20).FormulaR1C1 = "=ROUND(+(G" + rad.ToString() + "+H" + rad.ToString() + "+I" + rad.ToString() + "-J" + rad.ToString() + "-L" + rad.ToString() + "-M" + rad.ToString() + "+N" + rad.ToString() + "+O" + rad.ToString() + "-P" + rad.ToString() + "+Q" + rad.ToString() + ")-S" + rad.ToString() + ",2)";
                Worksheet.Cell(rad, 20).DataType = XLDataType.Number;
                // The third format section makes a zero result display as a dash instead of $0.00.
                Worksheet.Cell(rad, 20).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
                Worksheet.Cell(rad, 20).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                // Columns 21 and 22 (U and V) are inputs to the formula in column W below.
                Worksheet.Cell(rad, 21).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 21).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(rad, 22).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 22).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                // Column W is S less U less V, rounded to two places; with S=100, U=30.25 and V=20
                // it gives 49.75.
                Worksheet.Cell(rad, 23).FormulaR1C1 = "=ROUND(+(S" + rad.ToString() + "-U" + rad.ToString() + ")-V" + rad.ToString() + ",2)";
                Worksheet.Cell(rad, 23).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 23).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
                Worksheet.Cell(rad, 23).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                // Columns 24 through 39 (X to AM) take the same currency format, and AE through AM
                // among them feed the formula in column AN.
                Worksheet.Cell(rad, 24).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 24).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 25).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 25).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 26).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 26).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 27).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 27).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 28).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 28).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 29).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 29).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 30).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 30).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 31).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 31).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 32).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 32).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 33).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 33).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 34).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 34).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 35).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 35).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 36).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 36).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 37).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 37).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 38).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 38).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 39).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 39).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                // Column AN starts from S, subtracts AE through AK (columns 31 to 37), adds AL and
                // AM (38 and 39) and rounds to two places; for row 5 the text is
                // =ROUND(+S5-AE5-AF5-AG5-AH5-AI5-AJ5-AK5+AL5+AM5,2).
                Worksheet.Cell(rad, 40).FormulaR1C1 = "=ROUND(+S" + rad.ToString() + "-AE" + rad.ToString() + "-AF" + rad.ToString() + "-AG" + rad.ToString() + "-AH" + rad.ToString() + "-AI" + rad.ToString() + "-AJ" + rad.ToString() + "-AK" + rad.ToString() + "+AL" + rad.ToString() + "+AM" + rad.ToString() + ",2)";
                Worksheet.Cell(rad, 40).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 40).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00);-";
                Worksheet.Cell(rad, 40).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                // Columns 41 through 46 (AO to AT) use the plain currency format.
                Worksheet.Cell(rad, 41).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 41).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 42).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 42).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 43).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 43).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 44).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 44).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 45).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 45).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 46).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 46).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 47).DataType = XLDataType.Number;
                // Column 47 (AU) shows its percent sign as an escaped literal, so the stored value
                // is not scaled by 100: 12.5 displays as 12.50 %.
                Worksheet.Cell(rad, 47).Style.NumberFormat.Format = "#,##0.00 \\%";
                Worksheet.Cell(rad, 48).DataType = XLDataType.Number;
                // Columns 48 through 57 (AV to BE) return to currency, while columns 58 and 59 get
                // only the fill and border set above.
                Worksheet.Cell(rad, 48).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 49).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 49).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 50).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 50).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 51).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 51).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 52).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 52).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 53).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 53).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 54).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 54).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 55).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 55).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 56).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 56).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(rad, 57).DataType = XLDataType.Number;
                Worksheet.Cell(rad, 57).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }
    }
}
