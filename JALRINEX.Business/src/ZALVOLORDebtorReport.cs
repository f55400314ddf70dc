/*
 * Exports the debtor aging top-100 report as an .xlsx file and returns its full path. Repository
 * rows become a DataTable and then a DataSet table named Debtor_Aging_Top_100, which ClosedXML
 * turns into a worksheet. The sheet gets 14 styled columns and wider columns 6 to 8, and is saved
 * through a memory stream to a timestamped file. Rows whose column 2 is blank get borders and show
 * zeros as $0.00 in most amount columns; other rows show those zeros as blank. Column 7 follows
 * the reverse rule.
 */
using System;
using JALRINEX.Repository;
using System.Linq;
using System.Data;
using JALRINEX.Models;
using ClosedXML.Excel;

namespace JALRINEX.Business
{
     public class ZALVOLORDebtorReport : IRBCDebtorReport
    {
        public IRBCDebtorReportRepository Repository { get; set; }

        public ZALVOLORDebtorReport(IRBCDebtorReportRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// The file name concatenates path, filename, an underscore and a 12-hour timestamp without
        /// AM/PM, so path needs a trailing separator.
        /// </summary>
        public string ExportZALVOLORDebtorReport(string filename, string path)
        {
            var dt = new DataTable();
            dt.Clear();
            dt = ExportZALVOLORDebtorReportDT();
            var ds = new DataSet();
            ds.Tables.Add(dt);
            // Must match the sheet name looked up in ExportZALVOLORDebtorReportDTInExcel.
            ds.Tables[0].TableName = "Debtor_Aging_Top_100";
            var wb = ExportZALVOLORDebtorReportDTInExcel(ds);

            var fullname = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";

            using (var memoryStream = new System.IO.MemoryStream())
            {

                wb.SaveAs(memoryStream);

                // FileMode.Create replaces any file already at the generated path.
                var strm = new System.IO.FileStream(fullname, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                memoryStream.WriteTo(strm);
                strm.Close();
                memoryStream.Close();
            }

            return fullname;
        }

        public DataTable ExportZALVOLORDebtorReportDT()
        {
            // All repository rows are read into a list before being converted to a table.
            return DataTableConvertor.ToDataTable(Repository.GetZALVOLORDebtorReport().ToList());
        }

        public XLWorkbook ExportZALVOLORDebtorReportDTInExcel(DataSet ds)
        {
            var wb = new XLWorkbook();
            // The DataSet's table becomes a worksheet with headers in row 1 and records starting
            // at row 2.
            wb.Worksheets.Add(ds);
            // Bold and centring are set for the whole workbook, so data cells are bold as well as
            // the header.
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;

            var wsheet = wb.Worksheets.Worksheet("Debtor_Aging_Top_100");

            // Data rows are formatted first; the header fill and column widths follow.
            FormatNumeriColumns(wsheet, ds);
            wsheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;            
            // Columns 6, 7 and 8 are set to width 16 after formatting, which overrides their
            // default width.
            wsheet.Column(6).Width = 16;            
            wsheet.Column(7).Width = 16;
            wsheet.Column(8).Width = 16;
            return wb;
        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Rows 2 to Count+1 cover the data rows; an empty result formats nothing.
            for (int row = 2; row <= ds.Tables[0].Rows.Count + 1; row++)
            {
                for (int col = 1; col <= 14; col++)
                {
                    // A row with a blank column 2 gets a white fill and a thin gray right border
                    // on columns 1 to 14. Other rows get only the white fill.
                    if (Worksheet.Cell(row, 2).Value.ToString() == "")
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

                // Columns 3 to 14 are typed numeric so the currency formats below take effect.
                Worksheet.Cell(row, 3).DataType = XLDataType.Number;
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


                // Blank-column-2 rows use two-section formats, so zero shows as $0.00 in columns 3
                // to 14 except column 7. Column 7 has a third section of a single space and shows
                // zero blank. For example, 0 in column 5 shows as $0.00 here.
                if (Worksheet.Cell(row, 2).Value.ToString() == "")
                {
                    Worksheet.Cell(row, 3).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 10).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                }
                else
                {
                    // Other rows flip this: the trailing " " section hides zeros in columns 3 to
                    // 14 except column 7, which shows $0.00. Negatives show in parentheses in
                    // every case.
                    Worksheet.Cell(row, 3).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 4).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                    Worksheet.Cell(row, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 10).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                    Worksheet.Cell(row, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00); ";
                }

              
            }
        }
    }
}
