/*
 * Produces the transaction summary report as an Excel file for all clients and sub loans,
 * including participants. It saves the file under a folder from app settings with a time-stamped
 * name and emails it to recipients listed in settings. The constructor gives the report object the
 * same repository instance it keeps itself. Export, save and send run in that order because each
 * step needs the previous step's result, and any exception is rethrown to the caller.
 */
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Business.Batch_Process
{
    public class SendTransSummaryReport : ISendTransSummaryReport
    {
        public ITransactionReport TranReport { get; set; }
        public ITransactionReportRepository TranReportRepository { get; set; }

        public SendTransSummaryReport()
        {
            TranReportRepository = new TransactionReportRepository();
            TranReport = new TransactionReport(TranReportRepository);
        }

        /// <summary>
        /// Method To Generate Transaction Summary Reports
        /// </summary>
        public void GenerateTransactionSummaryReport()
        {
            try
            {
                //Report Model of Excel and All Clients and All Sub Loan No.
                TransactionSummarySearchModel transsummod = new TransactionSummarySearchModel
                {
                    ReportType = "Excel",
                    ClientName = "All Clients",
                    SubLoanNo = "All",
                    IncludeParticipants = true,
                    GetLookUps = false
                };

                // The search model fixes the filter to every client and sub loan, with Excel
                // output and no lookups, so each run reports the same scope.
                ReportExportModel model = TranReport.ExportTransactionSummary(transsummod);
                string ipath = SaveReportFileAsExcel(model, "TransactionSummaryReport");

                sendReportToEmails(ipath);

            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Saving Report in File as Excel
        /// </summary>
        /// <param name="rprt"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string SaveReportFileAsExcel(ReportExportModel rprt, string fileName)
        {
            // The path is folder + name + '_' + MMddyyyy-hhmmss + '.xls', where hh is the 12-hour
            // clock. The folder setting is concatenated directly and must end in a path separator.
            string wpath = ConfigurationManager.AppSettings["TransactionSummaryReportPath"]
                            + fileName + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xls";

            // The file is written to the built path here, and that same path is returned for
            // attaching to the email.
            ReportGenerator.generateReportInPath(rprt, wpath);
            return wpath;

        }

        /// <summary>
        /// Send Report to Required Emails
        /// </summary>
        /// <param name="filepath"></param>
        public void sendReportToEmails(string filepath)
        {
            // Sending to Selected Emails
            string[] sendemails = ConfigurationManager.AppSettings["TransactionSummaryReportEmails"].Split(',');
            List<string> finalattachments = new List<string>();
            // When filepath is null nothing is sent. Otherwise the recipient array carries every
            // comma-separated entry untrimmed, and one message model holds all recipients and the
            // single attachment.
            if (sendemails != null && sendemails.Length != 0 && filepath != null)
            {
                finalattachments.Add(filepath);
                dynamic emailmodel = new System.Dynamic.ExpandoObject();
                List<dynamic> emails = new List<dynamic>();
                emailmodel.Email = sendemails;
                emailmodel.Attachments = finalattachments.ToArray();
                emails.Add(emailmodel);
                JALRINEX.Business.Common.EmailServices et = new Common.EmailServices();
                et.SendTransactionSummaryReportEmail(emails);
            }
        }
    }
}
