 /*
  * Builds four client report files and emails them together as attachments of one message to the
  * recipient list in the ClientReportsEmails setting. The constructor pairs each business object
  * with its own repository. GenerateClientReport then runs the reports in a fixed order. The C01
  * and T01 exports each write their own file from a configured name and path. The customer aging
  * and archived transaction exports return report models, which SaveClientReportFileAsExcel writes
  * to timestamped .xls files. The four resulting paths go to sendClientReportToClients.
  */
 using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using System.Dynamic;

namespace JALRINEX.Business.Batch_Process
{
    public class SendClientReports : ISendClientReports
    {
        public JALRINEX.Repository.IERS_T01ReportRepository TRepository { get; set; }
        public JALRINEX.Business.IERS_T01Report T01Business { get; set; }

        public JALRINEX.Repository.IERS_C01ReportRepository CRepository { get; set; }
        public JALRINEX.Business.IERS_C01Report C01Business { get; set; }

        public ICustomerAging CustomerAgingBusiness { get; set; }
        public JALRINEX.Repository.ICustomerAgingRepository CustomerAgingRepository { get; set; }

        public IERS_T01Report ERST { get; set; }
        public IERS_C01Report ERSC { get; set; }
        public ITransactionReport TranReport { get; set; }
        public JALRINEX.Repository.ITransactionReportRepository TranReportRepository { get; set; }

        /// <summary>
        /// Each business object receives the repository created just before it. The properties are
        /// public and settable, so a caller can replace any of them after construction.
        /// </summary>
        public SendClientReports()
        {
            TRepository = new JALRINEX.Repository.ERS_T01ReportRepository();
            T01Business = new ERS_T01Report(TRepository);

            CRepository = new JALRINEX.Repository.ERS_C01ReportRepository();
            C01Business = new ERS_C01Report(CRepository);
            CustomerAgingRepository = new JALRINEX.Repository.CustomerAgingRepository();
            CustomerAgingBusiness = new CustomerAging(CustomerAgingRepository);

            TranReportRepository = new JALRINEX.Repository.TransactionReportRepository();
            TranReport = new TransactionReport(TranReportRepository);
        }
        public void GenerateClientReport()
        {
            try
            {
                // Slot order (C01, T01, aging, transactions) is the order in which attachments are
                // added to the email.
                string[] reportsGenerated = new string[4];
                string FileName1 = System.Configuration.ConfigurationManager.AppSettings["ClientReportsFileName1"];
                string ReportPath1 = System.Configuration.ConfigurationManager.AppSettings["ClientReportsPath"];
                // The returned string is treated only as a path; the send step later keeps it only
                // if a file exists there.
                reportsGenerated[0] = C01Business.ExportERSC01Report(FileName1, ReportPath1);
 
                string FileName2 = System.Configuration.ConfigurationManager.AppSettings["ClientReportsFileName2"];
                string ReportPath2 = System.Configuration.ConfigurationManager.AppSettings["ClientReportsPath"];
                reportsGenerated[1] = T01Business.ExportERST01Report(FileName2, ReportPath2);

                JALRINEX.Models.CustomerAgingModel rptModel1 = new JALRINEX.Models.CustomerAgingModel();
                rptModel1.ReportType = "Excel";
                 // Apart from ReportType, the model keeps its default values, so the aging export
                 // runs with whatever filters those defaults imply.
                 JALRINEX.Models.ReportExportModel rprt = CustomerAgingBusiness.ExportCustomerAgingReport( rptModel1);
                string FileName3 = System.Configuration.ConfigurationManager.AppSettings["ClientReportsFileName3"];
                reportsGenerated[2] = SaveClientReportFileAsExcel(rprt, FileName3);


                JALRINEX.Models.TransactionFilterModel tranModel = new JALRINEX.Models.TransactionFilterModel();
                // Requests archived transactions with participants included, in Excel form.
                tranModel.IsArchive = true;
                tranModel.reportType = "Excel";
                tranModel.IncludeParticipants = true;
                JALRINEX.Models.ReportExportModel tranReport = TranReport.ExportTransactionReport(tranModel);
                string FileName4 = System.Configuration.ConfigurationManager.AppSettings["ClientReportsFileName4"];
                reportsGenerated[3] = SaveClientReportFileAsExcel(tranReport, FileName4);

                // This is reached only after all four exports succeed; any exception above means
                // no email is sent.
                sendClientReportToClients(reportsGenerated);
            }
            catch (Exception)
            {
                // The exception is rethrown with its original stack, so the batch caller sees the
                // failure.
                throw;
            }
        }

        //Save client report as .xls file
        public string SaveClientReportFileAsExcel(JALRINEX.Models.ReportExportModel rprt, string fileName)
        {
            // Construct the file name.
            string file = System.Configuration.ConfigurationManager.AppSettings["ClientReportsPath"] + fileName + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xls";
            // The path is plain concatenation, so ClientReportsPath must end with a directory
            // separator. The name has the form name_MMddyyyy-hhmmss.xls, where hh is a 12-hour
            // value with no AM/PM marker. The full path is returned so it can be attached later.
            ReportGenerator.generateReportInPath(rprt, file);
            return file;
        }

        #region Send Reports to Client Emails
        /// <summary>
        /// Splits the comma-separated recipient setting and attaches only the paths that point to
        /// existing files. If no file exists, the email is still sent with no attachments.
        /// </summary>
        public void sendClientReportToClients(string[] filepath)
        {
            //Send report to email addresses from web.configuration
            string[] emailaddressrecipients = System.Configuration.ConfigurationManager.AppSettings["ClientReportsEmails"].Split(',');
            List<string> fullPathAttachments = new List<string>();
            if (emailaddressrecipients != null && emailaddressrecipients.Length > 0 && filepath != null)
            {
                for (int rprt = 0; rprt < filepath.Length; rprt++)
                {
                    // File.Exists returns false for null or missing paths, so a failed export is
                    // simply left out.
                    if (File.Exists(filepath[rprt]))
                    {
                        fullPathAttachments.Add(filepath[rprt]);
                    }
                }
                // Builds one message object holding all recipients and all attachments, then wraps
                // it in a single-item list for the email service.
                dynamic sendEmail = new ExpandoObject();
                sendEmail.Email = emailaddressrecipients;
                sendEmail.Attachments = fullPathAttachments.ToArray();
                var sendEmailsList = new List<dynamic>();
                sendEmailsList.Add(sendEmail);

                var aWSSesEmailProvider = new JALRINEX.Business.Common.EmailServices();
                aWSSesEmailProvider.SendClientReportEmail(sendEmailsList);
            }
        }
        #endregion
    }
}
