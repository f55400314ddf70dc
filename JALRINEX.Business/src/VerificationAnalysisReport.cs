/*
 * Exports the verification analysis report to an Excel file. Repository rows become a DataTable,
 * which is wrapped in a DataSet under a fixed name. ClosedXML turns that DataSet into a styled
 * worksheet, the workbook is written to disk, and the path of the written file is returned.
 */
using ClosedXML.Excel;
using JALRINEX.Repository;
using System.Data;
using System.IO;

using System;
using System.Linq;

namespace JALRINEX.Business
{
    public class VerificationAnalysisReport : IVerificationAnalysisReport
    {
        public IVerificationAnalysisReportRepository Repository { get; set; }

        public VerificationAnalysisReport(IVerificationAnalysisReportRepository repository)
        {
            Repository = repository;
        }

        public string ExportVerificationAnalysisReport(string filename, string path)
        {
            DataTable dt = new DataTable();
            dt.Clear();
            dt = ExportVerificationAnalysisReportDT();

            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dt);
            // This name must match the worksheet name looked up in
            // ExportVerificationAnalysisReportDTInExcel, since ClosedXML names each sheet added
            // from a DataSet after its table.
            dataSet.Tables[0].TableName = "Verification_Analysis_Report";

            var oXLWorkbook = ExportVerificationAnalysisReportDTInExcel(dataSet);

            // path is joined directly, so it must end with a separator. The hh part is a 12-hour
            // clock with no AM/PM marker.
            string strCsvFileName = path + filename + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xlsx";
            using (var stream = new MemoryStream())
            {
                // The workbook is saved to memory first, then copied into a file that is created
                // or overwritten under that name.
                oXLWorkbook.SaveAs(stream);
                var fs = new FileStream(strCsvFileName, FileMode.Create, FileAccess.Write);
                stream.WriteTo(fs);
                fs.Close();
                stream.Close();
            }
            return strCsvFileName;
        }

        public DataTable ExportVerificationAnalysisReportDT()
        {
            var verificationAnalysisReportList = Repository.GetVerificationAnalysisReport().ToList();
            return DataTableConvertor.ToDataTable(verificationAnalysisReportList);
        }

        public XLWorkbook ExportVerificationAnalysisReportDTInExcel(DataSet ds)
        {
            XLWorkbook workbook = new XLWorkbook();
            workbook.Worksheets.Add(ds);
            // Sets workbook-level defaults of centered, bold text.
            workbook.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            workbook.Style.Font.Bold = true;
            var worksheet = workbook.Worksheets.Worksheet("Verification_Analysis_Report");


            FormatNumeriColumns(worksheet, ds);

            //Set heading row 1 of excel to gray background 
            worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;

            return workbook;

        }

        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            // Data starts on row 2 under the header, so n rows fill rows 2 to n+1; with 3 rows the
            // loop runs for rows 2, 3 and 4.
            for (int i = 2; i <= ds.Tables[0].Rows.Count + 1; i++)
            {
                // The first seven columns get a white fill and a thin gray right border.
                for (int j = 1; j <= 7; j++)
                {
                    Worksheet.Cell(i, j).Style.Fill.SetBackgroundColor(XLColor.White);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorder(XLBorderStyleValues.Thin);
                    Worksheet.Cell(i, j).Style.Border.SetRightBorderColor(XLColor.Gray);
                }

                // Columns 5 and 6 are typed as numbers and shown as dollar amounts, with negatives
                // in parentheses.
                Worksheet.Cell(i, 5).DataType = XLDataType.Number;
                Worksheet.Cell(i, 5).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";

                Worksheet.Cell(i, 6).DataType = XLDataType.Number;
                Worksheet.Cell(i, 6).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }
    }
}
