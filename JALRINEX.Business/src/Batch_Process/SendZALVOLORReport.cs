/*
 * Exports the report to a file and emails it to a recipient list from configuration.
 * GenerateZALVOLORReport reads the name and folder settings, calls ExportZALVOLORReport to create
 * the file and get its path, then passes that path to sendReportToEmails.
 */
using JALRINEX.Business.Common;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace JALRINEX.Business.Batch_Process
{
    public class SendZALVOLORReport :ISendZALVOLORReport
    {
        public IRBCReport ZALVOLORReport { get; set; }
        public IRBCReportRepository ZALVOLORReportRepository { get; set; }

        public SendZALVOLORReport()
        {
            // Creates the repository and gives it to the report business object; both can be
            // replaced through the public setters.
            ZALVOLORReportRepository = new ZALVOLORReportRepository();
            this.ZALVOLORReport = new ZALVOLORReport(ZALVOLORReportRepository);
        }

        public void GenerateZALVOLORReport()
        {
            try
            {
                string filename = ConfigurationManager.AppSettings["ZALVOLORReportFileName"];
                string filepath = ConfigurationManager.AppSettings["ZALVOLORReportPath"];
                string destFilepath = ZALVOLORReport.ExportZALVOLORReport(filename, filepath);
                sendReportToEmails(destFilepath);
            }
            catch (Exception)
            {
                // Keeps the original stack trace; an export error skips the email step.
                throw;
            }
        }

        public void sendReportToEmails(string filepath)
        {
            // Throws when the setting is missing. The comma split always gives at least one entry,
            // so only a null filepath prevents sending; entries keep any surrounding spaces.
            string[] mailRecipientList = ConfigurationManager.AppSettings["ZALVOLORReportEmails"].Split(',');
            var listCCMails = new List<string>();
            if (mailRecipientList != null && mailRecipientList.Length > 0 && filepath != null)
            {
                listCCMails.Add(filepath);
                // Email carries all recipients and Attachments the one report path, inside a
                // single-item list for EmailServices.
                dynamic ToMail = new System.Dynamic.ExpandoObject();
                List<dynamic> destinationMails = new List<dynamic>();
                ToMail.Email = mailRecipientList;
                ToMail.Attachments = listCCMails.ToArray();
                destinationMails.Add(ToMail);
                EmailServices emailServices = new EmailServices();
                emailServices.SendZALVOLORReportEmail(destinationMails);
            }

        }
    }
}
