using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using JALRINEX.Repository;
using JALRINEX.Models;
using Ninject;
using System.IO;
using JALRINEX.Business.Common;

namespace JALRINEX.Business
{
    /// <summary>
    ///  This class is used to Generate and send client monthly report to the clients
    /// </summary>
    public class SendMonthlyClientReport : ISendMonthlyClientReport
    {
        /// <summary>
        /// Gets or sets the paid invoice.
        /// </summary>
        public IPaidInvoice PaidInvoice { get; set; }

        public IPaidInvoiceRepository PaidInvoiceRepository { get; set; }

        public IChargeBackReport ChargeBack { get; set; }

        /// <summary>
        /// Gets or sets the repository.
        /// </summary>
        public IChargeBackReportRepository ChargeBackRepository { get; set; }

        /// <summary>
        /// The repository properties are still null when these objects are built, so PaidInvoice
        /// and ChargeBack receive null repositories unless something replaces them later.
        /// </summary>
        public SendMonthlyClientReport()
        {
            PaidInvoice = new PaidInvoice(PaidInvoiceRepository);
            ChargeBack = new ChargeBackReport(ChargeBackRepository);
        }

        /// <summary>
        /// This method will call from Batch process which will generate and save the client monthly report in the folder specified in Webconfig file
        /// </summary>
        public void GenerateClientMonthlyReport()
        {
            // One slot per report; the order here sets the order of the attachments in the e-mail.
            string[] files = new string[2];

            #region Generating Invoice Detail Report

            ReportExportModel reportGenerated1 = PaidInvoice.ExportPaidInvoiceReport(new PaidInvoiceModel { reportType = "Excel" });

            string fileName1 = ConfigurationManager.AppSettings["ClientMonthlyReportsFileName1"];

            files[0] = SaveMonthlyClientReportFileAsExcel(reportGenerated1, fileName1);

            #endregion

            #region Generating Charge Back Report

            ReportExportModel reportGenerated2 = ChargeBack.ExportChargeBackReport(new ChargeBackReportModel { reportType = "Excel" });

            string fileName2 = ConfigurationManager.AppSettings["ClientMonthlyReportsFileName2"];

            files[1] = SaveMonthlyClientReportFileAsExcel(reportGenerated2, fileName2);

            #endregion

            sendClientMonthlyReportToClients(files);
        }

        /// <summary>
        /// SaveMonthlyClientReportFileAsExcel Method will take the file name and path where to save the file.
        /// </summary>
        public string SaveMonthlyClientReportFileAsExcel(ReportExportModel rprt, string fileName)
        {
            // ClientMonthlyReportsPath must end with a directory separator, because the file name
            // is appended to it directly.
            string FilePath = ConfigurationManager.AppSettings["ClientMonthlyReportsPath"] + fileName + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".xls";
            ReportGenerator.generateReportInPath(rprt, FilePath);
            return FilePath;
        }

        public void sendClientMonthlyReportToClients(string[] filepath)
        {
            // Split throws if the ClientMonthlyReportsEmails setting is missing, and it never
            // returns null, so the null check below does not protect against a missing setting.
            string[] ClientMonthlyReportsEmails = ConfigurationManager.AppSettings["ClientMonthlyReportsEmails"].Split(',');

            List<string> flist = new List<string>();
            if (ClientMonthlyReportsEmails != null && ClientMonthlyReportsEmails.Length > 0 && filepath != null)
            {
                for (int count = 0; count < filepath.Length; count++)
                {
                    // Paths whose files were not written are dropped, so the e-mail can go out
                    // with fewer attachments, or with none.
                    if (File.Exists(filepath[count]))
                    {
                        flist.Add(filepath[count]);
                    }
                }

                // A single message carries every recipient and every attachment.
                dynamic email = new System.Dynamic.ExpandoObject();

                List<dynamic> emails = new List<dynamic>();

                email.Email = ClientMonthlyReportsEmails;
                email.Attachments = flist.ToArray();

                emails.Add(email);

                EmailServices emailService = new EmailServices();

                emailService.SendClientMonthlyReportEmail(emails);
            }

        }
    }
}
