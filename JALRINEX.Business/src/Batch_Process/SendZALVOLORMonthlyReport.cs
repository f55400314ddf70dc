/*
 * Exports the monthly report to a file and mails that file to the addresses configured for it.
 * GenerateZALVOLORMonthlyReport takes the file name and folder from settings, has
 * ExportZALVOLORMonthlyReport write the file and return its path, and hands the path to
 * sendReportToEmails.
 */
using JALRINEX.Business.Common;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace JALRINEX.Business.Batch_Process
{
    public class SendZALVOLORMonthlyReport : ISendZALVOLORMonthlyReport
    {
        public IRBCMonthlyReport ZALVOLORMonthlyReport { get; set; }
        public IRBCMonthlyReportRepository ZALVOLORMonthlyReportRepository { get; set; }

        public SendZALVOLORMonthlyReport()
        {
            // The business object receives the repository created here; both properties stay
            // replaceable through their public setters.
            ZALVOLORMonthlyReportRepository = new ZALVOLORMonthlyReportRepository();
            this.ZALVOLORMonthlyReport = new ZALVOLORMonthlyReport(ZALVOLORMonthlyReportRepository);
        }

        public void GenerateZALVOLORMonthlyReport()
        {
            try
            {
                string filename = ConfigurationManager.AppSettings["ZALVOLORMonthlyReportFileName"];
                string filepath = ConfigurationManager.AppSettings["ZALVOLORMonthlyReportPath"];
                string destFilepath = ZALVOLORMonthlyReport.ExportZALVOLORMonthlyReport(filename, filepath);
                sendReportToEmails(destFilepath);
            }
            catch (Exception)
            {
                // Rethrown unchanged, so an export failure reaches the caller and no email goes
                // out.
                throw;
            }
        }

        public void sendReportToEmails(string filepath)
        {
            // The setting must exist, or this line throws. The comma split always yields at least
            // one entry, so only a null filepath skips sending; spaces after commas stay in the
            // addresses.
            string[] mailRecipientList = ConfigurationManager.AppSettings["ZALVOLORMonthlyReportEmails"].Split(',');
            var listCCMails = new List<string>();
            if (mailRecipientList != null && mailRecipientList.Length > 0 && filepath != null)
            {
                listCCMails.Add(filepath);
                // One ExpandoObject carries every recipient under Email and the single report path
                // under Attachments, and it is the only item in the list passed to EmailServices.
                dynamic ToMail = new System.Dynamic.ExpandoObject();
                List<dynamic> destinationMails = new List<dynamic>();
                ToMail.Email = mailRecipientList;
                ToMail.Attachments = listCCMails.ToArray();
                destinationMails.Add(ToMail);
                EmailServices emailServices = new EmailServices();
                emailServices.SendZALVOLORMonthlyReportEmail(destinationMails);
            }

        }
    }
}
