/*
 * Runs the transaction report screens: it fills filter lookup lists, passes filter models to the
 * repository for report rows, summaries and footers, and reverses transactions. The RDLC export
 * methods put repository rows, a report file name, display parameters and a page layout into a
 * ReportExportModel for the caller to render. ExportTransactionReportDT instead builds a
 * DataTable, adding a totals row on the Excel path. The DataSet-taking methods write the first
 * table to an Excel workbook or a PDF document. Methods that touch ClientDetail, SubLoanSetup,
 * ParticipantRepository, TransactionTypeRepository or LoanType work only on an instance built with
 * the six-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using ClosedXML.Excel;
using System.Data;
using System.Configuration;



using iTextSharp.tool.xml;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace JALRINEX.Business
{
    /// <summary>
    /// Business layer for transaction reports; every data read goes through Repository, and the
    /// other properties are used only to fill lookups and export parameters.
    /// </summary>
    public class TransactionReport : BaseBusiness, ITransactionReport
    {
        public ITransactionReportRepository Repository { get; set; }
       
        public IClientDetail ClientDetail { get; set; }
       
        public ISubLoanSetup SubLoanSetup { get; set; }

        public IParticipantRepository ParticipantRepository { get; set; }

        public ITransactionTypeRepository TransactionTypeRepository { get; set; }

        public ILoanType LoanType { get; set; }

       
        public TransactionReport(ITransactionReportRepository repository, IClientDetail clientDetail, IParticipantRepository participantRepository, ITransactionTypeRepository transactionTypeRepository, ISubLoanSetup subLoanSetup, ILoanType loanType)
        {
            Repository = repository;
            ClientDetail = clientDetail;
            ParticipantRepository = participantRepository;
            TransactionTypeRepository = transactionTypeRepository;
            SubLoanSetup = subLoanSetup;
            LoanType = loanType;
        }

        /// <summary>
        /// Sets only Repository, so the other five dependencies stay null; on such an instance only
        /// methods that call Repository alone (listing, footer, reversal, fee lookup, summary
        /// exports without loan types) avoid a NullReferenceException.
        /// </summary>
        public TransactionReport(ITransactionReportRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// Builds the filter lookups for the main report screen; LoanType and FeeType are sent as
        /// null keys so the client sees the keys but no entries, and GetTransactionLookup is called
        /// with false here but with true in GetClientTransactionReport.
        /// </summary>
        public ResultModel GetTransactionReportLookUp()
        {
            return new ResultModel
            {
                Lookups = new Dictionary<string, object>
                {
                    {"ClientList", ClientDetail.GetClientforLookup()},
                    {"TransactionType",TransactionTypeRepository.GetTransactionLookup(false)},
                    {"LoanType",null},
                    {"ParticipantList", ParticipantRepository.GetParticipantLookup()},
                    {"FeeType", null},
                    {"RecourseList", GetRecourseList()},
                    {"GroupCodeList",GetGroupCodeList() }
                   
                }
            };
        }
        public IEnumerable<TransactionListModel> GetTransactionReport(TransactionFilterModel reportFilter)
        {

            return GetTransactionReportList(reportFilter);
        }

        public ResultModel GetClientTransactionReport(TransactionFilterModel reportFilter)
        {
            var result=new ResultModel
                       {
                           Data = GetTransactionReportList(reportFilter)
                       };

            // Lookups are loaded only when the caller asks for them, so paging or refiltering can
            // fetch rows alone; this branch reads ClientId.Value, so a request with GetLookUps set
            // must also carry a ClientId.
            if (reportFilter.GetLookUps)
            {
                result.Lookups.Add("TransactionType",TransactionTypeRepository.GetTransactionLookup(true));
                result.Lookups.Add("SubLoan",SubLoanSetup.GetSubLoanLookupbyClient(reportFilter.ClientId.Value));
                result.Lookups.Add("ParticipantList", ParticipantRepository.GetParticipantLookup());
               
            }

            return result;

        }
        public ResultModel GetTransactionFeeandSubType(int typeId)
        {
            return Repository.GetTransactionFeeandSubType(typeId);
        }
        /// <summary>
        /// The repository reports success or failure only through its message text, so the status
        /// is derived from that string.
        /// </summary>
        public ResponseModel ReverseTransaction(TransactionReversalModel data)
        {
            var message = Repository.ReverseTransaction(data);
            // The check ignores case and position: "Error: already reversed" gives status 0, while
            // "Reversed" gives 1. Any success message that happens to contain "error" would also
            // be reported as a failure.
            var status = (message.Trim().ToLower().Contains("error") ? 0 : 1);
            return new ResponseModel
            {
                Id = 0,
                Message = message,
                Status = status
            };
        }

        public IEnumerable<TransactionListModel> GetTransactionReportList(TransactionFilterModel reportFilter)
        {            
            return Repository.GetTransactionReportList(reportFilter);
        }

        /// <summary>
        /// Packages the filtered transaction rows for an RDLC report, with client name and date
        /// range passed as display parameters.
        /// </summary>
        public ReportExportModel ExportTransactionReport(TransactionFilterModel reportFilter)
        {
            List<TransactionListModel> reportData = Repository.GetTransactionReportList(reportFilter).ToList();
            List<ReportParametersModel> reportParamerters = new List<ReportParametersModel>();

            // ClientId 0 shows "All Clients"; otherwise the name comes from the first returned row
            // for that client, and it is null when no row matches, e.g. when the date range
            // returns nothing.
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "clientName", Value = (reportFilter.ClientId == 0 || reportData == null) ? "All Clients" : reportData.Where(f=>f.ClientId == reportFilter.ClientId).Select(f => f.ClientName).FirstOrDefault() });
            // Null dates become empty strings so the report parameter always has a value; set
            // dates use a fixed month-first pattern, e.g. 03/07/2024.
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "startDate", Value = reportFilter.StartDate == null ? "" : reportFilter.StartDate.Value.ToString("MM/dd/yyyy") });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "endDate", Value = reportFilter.EndDate == null ? "" : reportFilter.EndDate.Value.ToString("MM/dd/yyyy") });

            // ReportType defaults to PDF when unset, and archive requests switch to a separate
            // RDLC layout; the 24in by 8.5in page holds the wide transaction table.
            return new ReportExportModel
            {
                FileName = "Transaction",
                ReportType = reportFilter.reportType == null ? "PDF" : reportFilter.reportType,
                DataSetName = "TransactionDataSet",
                ReportData = reportData,
                ReportParametersCollection = reportParamerters,
                ReportName = reportFilter.IsArchive ? "rptTransactionArchive.rdlc" : "rptTransaction.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>24in</PageWidth>" +
                                "  <PageHeight>8.5in</PageHeight>" +
                                "  <MarginTop>0.5in</MarginTop>" +
                                "  <MarginLeft>1in</MarginLeft>" +
                                "  <MarginRight>1in</MarginRight>" +
                                "  <MarginBottom>0.5in</MarginBottom>" +
                                "</DeviceInfo>"
            };
        }
       /// <summary>
       /// Returns null for no report type other than the two branches: "Excel" (exact,
       /// case-sensitive match) uses the export list plus a totals row, and any other value,
       /// including null, uses the PDF export list with no totals.
       /// </summary>
       public DataTable ExportTransactionReportDT(TransactionFilterModel reportFilter)
       {
            DataTable dt=null;
            // An empty column order is passed, so the converter's own column order applies; the
            // totals below rely on that order putting the six amounts at indexes 6 to 11.
            List<string> columnOrder = new List<string>();
            if (reportFilter.reportType == "Excel")
            {
                 dt = DataTableConvertor.ToDataTable(Repository.GetTransactionExportReportList(reportFilter), columnOrder);
                double principalTotal = 0.0;
                double pInterest = 0.0;
                double pServicing = 0.0;
                double pOtherFee = 0.0;
                double pPaid = 0.0;
                double pUnpaid = 0.0;
                // Each amount cell is parsed through its string form, so an empty or DBNull value
                // (ToString gives "") makes double.Parse throw and aborts the export.
                foreach (DataRow dr in dt.Rows)
                {
                    principalTotal += double.Parse(dr[6].ToString());
                    pInterest += double.Parse(dr[7].ToString());
                    pServicing += double.Parse(dr[8].ToString());
                    pOtherFee += double.Parse(dr[9].ToString());
                    pPaid += double.Parse(dr[10].ToString());
                    pUnpaid += double.Parse(dr[11].ToString());
                }
                // The totals row fills indexes 0 to 11: blanks up to index 5, "Total" at index 5,
                // then the six sums; e.g. principal rows of 100.5 and 200 give 300.5 at index 6.
                // The table must have at least 12 columns or Rows.Add throws.
                dt.Rows.Add("", "", "","","", "Total",principalTotal,pInterest,pServicing,pOtherFee,pPaid,pUnpaid);
            }
            else
            {
                dt = DataTableConvertor.ToDataTable(Repository.GetTransactionPDFExportReportList(reportFilter), columnOrder);
            }
            
            return dt;
        }
        /// <summary>
        /// Every table in the DataSet becomes a worksheet named after the table, but only the sheet
        /// named "TransactionReport" is formatted, so the caller must give the exported table that
        /// name or Worksheet() throws.
        /// </summary>
        public XLWorkbook ExportTransactionReportInExcel(DataSet ds)
        {
            XLWorkbook wb = new XLWorkbook();
            wb.Worksheets.Add(ds);
            // Center alignment and bold are set at workbook level, so they cover data cells as
            // well as headers; only the header row then gets the gray fill.
            wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            wb.Style.Font.Bold = true;
            IXLWorksheet Worksheet = wb.Worksheets.Worksheet("TransactionReport");
            FormatNumeriColumns(Worksheet, ds);
            Worksheet.Row(1).Style.Fill.BackgroundColor = XLColor.Gray;
            
            return wb;
        }
        /// <summary>
        /// Worksheet row 1 holds headers, so data starts at row 2 and the loop ends at row count +
        /// 1; with three data rows plus the totals row, rows 2 to 5 are formatted. It assumes the
        /// sheet came from ds.Tables[0].
        /// </summary>
        public void FormatNumeriColumns(IXLWorksheet Worksheet, DataSet ds)
        {
            for (int row = 2; row <= ds.Tables[0].Rows.Count + 1; row++)
            {
                // Column 1 is forced to a date with a month-first format; columns 7 to 15 are then
                // shown as currency, with negatives in parentheses, e.g. -12.5 shows as ($12.50).
                Worksheet.Cell(row, 1).DataType = XLDataType.DateTime;
                Worksheet.Cell(row, 1).Style.NumberFormat.Format = "mm/dd/yyyy";
                Worksheet.Cell(row, 7).DataType = XLDataType.Number;
                Worksheet.Cell(row, 7).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 8).DataType = XLDataType.Number;
                Worksheet.Cell(row, 8).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 9).DataType = XLDataType.Number;
                Worksheet.Cell(row, 9).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 10).DataType = XLDataType.Number;
                Worksheet.Cell(row, 10).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 11).DataType = XLDataType.Number;
                Worksheet.Cell(row, 11).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 12).DataType = XLDataType.Number;
                Worksheet.Cell(row, 12).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 13).DataType = XLDataType.Number;
                Worksheet.Cell(row, 13).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 14).DataType = XLDataType.Number;
                Worksheet.Cell(row, 14).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
                Worksheet.Cell(row, 15).DataType = XLDataType.Number;
                Worksheet.Cell(row, 15).Style.NumberFormat.Format = "$#,##0.00;($#,##0.00)";
            }
        }
        /// <summary>
        /// Writes a logo, title, run date and the first table of the DataSet into the given
        /// document, opening and closing it itself. The caller must pass a document that is not yet
        /// open and must not add to it afterwards.
        /// </summary>
        public void RenderTransactionReportInPDF(DataSet ds, iTextSharp.text.Document pdfDoc)
        {
            try
            {
                pdfDoc.Open();
                // The logo path comes from the "Logo" app setting, resolved against the process's
                // current directory; a missing setting or file makes GetInstance throw, and the
                // document is left open.
                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.IO.Path.GetFullPath(ConfigurationManager.AppSettings["Logo"]));
                // ScaleToFit keeps the aspect ratio, so a 480 by 200 point image becomes 240 by
                // 100.
                gif.ScaleToFit(240f, 220f);
                gif.SpacingBefore = 10f;
                gif.SpacingAfter = 1f;
                gif.Alignment = Element.ALIGN_LEFT;
                pdfDoc.Add(gif);
                Chunk titleChunk = new Chunk("Transaction Report", FontFactory.GetFont("Calibri", 18, Font.BOLD));
                Paragraph pTitle = new Paragraph();
                pTitle.Alignment = Element.ALIGN_CENTER;
                pTitle.Add(titleChunk);
                pdfDoc.Add(pTitle);

                // The date is the server's current date in its culture's short format, not the
                // filter's range.
                Chunk asOfDate = new Chunk("As of Date :" + DateTime.Now.ToShortDateString(), FontFactory.GetFont("Calibri", 18));
                Paragraph pAsOfDate = new Paragraph();
                pAsOfDate.Alignment = Element.ALIGN_RIGHT;
                pAsOfDate.Add(asOfDate);
                pdfDoc.Add(pAsOfDate);

                // An empty paragraph is added only as vertical space between the date line and the
                // table.
                pAsOfDate = new Paragraph();
                asOfDate = new Chunk("", FontFactory.GetFont("Calibri", 18));
                pAsOfDate.Add(asOfDate);
                pdfDoc.Add(pAsOfDate);

                Font Column_Font = FontFactory.GetFont("Calibri", 11, Font.BOLD);
                Column_Font.Color = BaseColor.White;
                if (ds.Tables[0] != null)
                {
                    // The number of table columns follows the DataTable.
                    PdfPTable pdfTable = new PdfPTable(ds.Tables[0].Columns.Count);
                    pdfTable.WidthPercentage = 100;
                    // These are relative widths: 18 entries summing to 65, so the second column
                    // gets 10/65, about 15%, of the page width. SetWidths throws if the table does
                    // not have exactly 18 columns.
                    int[] widths = new int[] { 3, 10, 3, 3, 3, 3, 3, 3, 3, 3, 4, 5, 3, 4, 3, 3, 3, 3 };
                    pdfTable.SetWidths(widths);
                    PdfPCell PdfCell = null;
                    //Adding Table header
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        PdfCell = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Columns[i].ColumnName, Column_Font)));
                        // This sets the table's default cell alignment, which affects only cells
                        // added by value; the explicit PdfPCell objects here use their own
                        // alignment.
                        pdfTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        PdfCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        PdfCell.VerticalAlignment = Element.ALIGN_CENTER;
                        // Header text is white bold on a blue background.
                        PdfCell.BackgroundColor = new BaseColor(0, 114, 187); 
                        pdfTable.AddCell(PdfCell);
                    }
                    //Adding Table Data
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        for (int column = 0; column < ds.Tables[0].Columns.Count; column++)
                        {

                            // Each value is written as its ToString text, so dates and amounts
                            // appear unformatted and in the server culture.
                            PdfCell = new PdfPCell(new Phrase(new Chunk(ds.Tables[0].Rows[i][column].ToString(), FontFactory.GetFont("Calibri", 11))));
                                
                            pdfTable.AddCell(PdfCell);
                        }
                    }
                    pdfDoc.Add(pdfTable);
                }
               
                pdfDoc.Close();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as GetClientTransactionReport: rows always, lookups only on request; the
        /// sub-loan lookup is null until a client is chosen (ClientId &gt; 0).
        /// </summary>
        public ResultModel GetTransactionSummary(TransactionSummarySearchModel reportFilter)
        {
             var result=new ResultModel
                        {
                            Data = GetTransactionSummaryReport(reportFilter)
                        };

            if(reportFilter.GetLookUps)
            {
                result.Lookups.Add("ClientList",ClientDetail.GetClientforLookup());
                result.Lookups.Add("LoanType", reportFilter.ClientId>0? SubLoanSetup.GetSubLoanLookupbyClient(reportFilter.ClientId):null);
                result.Lookups.Add("ParticipantList", ParticipantRepository.GetParticipantLookup());
                result.Lookups.Add("RecourseList", GetRecourseList());
                result.Lookups.Add("LoanTypeList", LoanType.GetLoanTypeListForLookupforAll());
                result.Lookups.Add("GroupCodeList", GetGroupCodeList());


            }


            return result;
        }

        /// <summary>
        /// Turns each Recourse enum member into a lookup pair: text from its description, value as
        /// its integer in string form, e.g. a member with value 2 gives "2".
        /// </summary>
        public IEnumerable<BaseLookup> GetRecourseList()
        {
            return Enum.GetValues(typeof(GlobalEnums.Recourse)).Cast<GlobalEnums.Recourse>().Select(x => new BaseLookup { text = x.GetDescription(), value = Convert.ToInt32(x).ToString() });
        }

        public IEnumerable<BaseLookup> GetGroupCodeList()
        {
            return Enum.GetValues(typeof(GlobalEnums.GroupCode)).Cast<GlobalEnums.GroupCode>().Select(x => new BaseLookup { text = x.GetDescription(), value = Convert.ToInt32(x).ToString() });
        }
        public IEnumerable<TransactionSummaryListModel> GetTransactionSummaryReport(TransactionSummarySearchModel reportFilter)
        {
            return Repository.GetTransactionSummaryReport(reportFilter);
        }

        /// <summary>
        /// GetLookUps is cleared on the caller's own filter object, so the change is still visible
        /// to the caller after the export.
        /// </summary>
        public ReportExportModel ExportTransactionSummary(TransactionSummarySearchModel reportFilter)
        {
            reportFilter.GetLookUps = false;
            // The summary query is materialised once, and the client name and sub-loan number are
            // passed exactly as supplied in the filter rather than looked up.
            var reportData = Repository.GetTransactionSummaryReport(reportFilter).ToList();
            List<ReportParametersModel> reportParamerters = new List<ReportParametersModel>();

            reportParamerters.Add(new ReportParametersModel { ParamaterName = "clientName", Value = reportFilter.ClientName });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "subLoanNo", Value = reportFilter.SubLoanNo });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "startDate", Value = reportFilter.StartDate == null ? "" : reportFilter.StartDate.Value.ToString("MM/dd/yyyy") });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "endDate", Value = reportFilter.EndDate == null ? "" : reportFilter.EndDate.Value.ToString("MM/dd/yyyy") });
            // The 27in page is wider than the 24in transaction layout to fit the summary columns.
            return new ReportExportModel
            {
                FileName = "TransactionSummary",
                ReportType = reportFilter.ReportType == null ? "PDF" : reportFilter.ReportType,
                DataSetName = "TransactionSummaryDataSet",
                ReportData = reportData,
                ReportParametersCollection = reportParamerters,
                ReportName = "rptTransactionSummary.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>27in</PageWidth>" +
                                "  <PageHeight>8.5in</PageHeight>" +
                                "  <MarginTop>0.5in</MarginTop>" +
                                "  <MarginLeft>1in</MarginLeft>" +
                                "  <MarginRight>1in</MarginRight>" +
                                "  <MarginBottom>0.5in</MarginBottom>" +
                                "</DeviceInfo>"
            };
        }
        public TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel reportFilter)
        {
            return Repository.GetTransactionReportFooter(reportFilter);
        }


        /// <summary>
        /// Builds the same lookup set as GetTransactionSummary but around the client summary query,
        /// whose result is itself a ResultModel nested as Data.
        /// </summary>
        public ResultModel GetClientTransactionSummary(ClientTransactionSummarySearchModel reportFilter)
        {
            var result = new ResultModel
            {
                Data = GetClientTransactionSummaryReport(reportFilter)
            };

            if (reportFilter.GetLookUps)
            {
                result.Lookups.Add("ClientList", ClientDetail.GetClientforLookup());
                result.Lookups.Add("LoanType", reportFilter.ClientId > 0 ? SubLoanSetup.GetSubLoanLookupbyClient(reportFilter.ClientId) : null);
                result.Lookups.Add("ParticipantList", ParticipantRepository.GetParticipantLookup());
                result.Lookups.Add("RecourseList", GetRecourseList());
                result.Lookups.Add("LoanTypeList", LoanType.GetLoanTypeListForLookupforAll());
                result.Lookups.Add("GroupCodeList", GetGroupCodeList());


            }


            return result;
        }

        public ResultModel GetClientTransactionSummaryReport(ClientTransactionSummarySearchModel reportFilter)
        {
            return Repository.GetClientTransactionSummaryReport(reportFilter);
        }

        /// <summary>
        /// The repository returns several named lists; this export uses only
        /// "TransactionSummaryList", and an absent key makes the indexer throw.
        /// </summary>
        public ReportExportModel ExportClientTransactionSummary(ClientTransactionSummarySearchModel reportFilter)
        {
            reportFilter.GetLookUps = false;
            var reportResult = Repository.GetClientTransactionSummaryReport(reportFilter);
            List<ReportParametersModel> reportParamerters = new List<ReportParametersModel>();

            reportParamerters.Add(new ReportParametersModel { ParamaterName = "clientName", Value = reportFilter.ClientName });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "subLoanNo", Value = reportFilter.SubLoanNo });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "startDate", Value = reportFilter.StartDate == null ? "" : reportFilter.StartDate.Value.ToString("MM/dd/yyyy") });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "endDate", Value = reportFilter.EndDate == null ? "" : reportFilter.EndDate.Value.ToString("MM/dd/yyyy") });
            return new ReportExportModel
            {
                FileName = "ClientTransactionSummary",
                ReportType = reportFilter.ReportType == null ? "PDF" : reportFilter.ReportType,
                DataSetName = "TransactionSummaryDataSet",
                ReportData = reportResult.Datas["TransactionSummaryList"],
                ReportParametersCollection = reportParamerters,
                ReportName = "rptClientTransactionSummary.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>27in</PageWidth>" +
                                "  <PageHeight>8.5in</PageHeight>" +
                                "  <MarginTop>0.5in</MarginTop>" +
                                "  <MarginLeft>1in</MarginLeft>" +
                                "  <MarginRight>1in</MarginRight>" +
                                "  <MarginBottom>0.5in</MarginBottom>" +
                                "</DeviceInfo>"
            };
        }

        /// <summary>
        /// Uses the same query as ExportClientTransactionSummary but takes the
        /// "ClientTransactionSummaryList" set and labels the loan type by name.
        /// </summary>
        public ReportExportModel ExportClientTransactionDetails(ClientTransactionSummarySearchModel reportFilter)
        {
            reportFilter.GetLookUps = false;
            var reportResult = Repository.GetClientTransactionSummaryReport(reportFilter);
            List<ReportParametersModel> reportParamerters = new List<ReportParametersModel>();
            // All loan types are fetched so the selected SubLoanType id can be shown by its text.
            var loanTypes = LoanType.GetLoanTypeListForLookupforAll();
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "clientName", Value = reportFilter.ClientName });
            // A SubLoanType of 0 or less shows "All Loans"; otherwise its value, e.g. 5, is
            // matched against lookup values as the string "5". An id missing from the list makes
            // FirstOrDefault return null and the .text read throw.
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "subLoanNo", Value = reportFilter.SubLoanType > 0 ? loanTypes.FirstOrDefault(item => item.value == reportFilter.SubLoanType.ToString()).text : "All Loans" });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "startDate", Value = reportFilter.StartDate == null ? "" : reportFilter.StartDate.Value.ToString("MM/dd/yyyy") });
            reportParamerters.Add(new ReportParametersModel { ParamaterName = "endDate", Value = reportFilter.EndDate == null ? "" : reportFilter.EndDate.Value.ToString("MM/dd/yyyy") });
            return new ReportExportModel
            {
                FileName = "ClientTransactionSummary",
                ReportType = reportFilter.ReportType == null ? "PDF" : reportFilter.ReportType,
                DataSetName = "TransactionSummaryDataSet",
                ReportData = reportResult.Datas["ClientTransactionSummaryList"],
                ReportParametersCollection = reportParamerters,

                ReportName = reportFilter.MonthEnd == null && reportFilter.MonthEndRange == null ? "rptClientTransactionSummaryDetails.rdlc" : "rptClientTransactionSummaryMonthEndDetails.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>27in</PageWidth>" +
                                "  <PageHeight>8.5in</PageHeight>" +
                                "  <MarginTop>0.5in</MarginTop>" +
                                "  <MarginLeft>1in</MarginLeft>" +
                                "  <MarginRight>1in</MarginRight>" +
                                "  <MarginBottom>0.5in</MarginBottom>" +
                                "</DeviceInfo>"
            };
        }
    }
}
