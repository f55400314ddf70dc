/*
 * Produces the debtor report file through the report business object and emails it as an
 * attachment to the recipients listed in configuration. GenerateZALVOLORDebtorReport reads the
 * file name and folder from settings, lets ExportZALVOLORDebtorReport write the file and return
 * its path, then passes that path to sendReportToEmails.
 */
using JALRINEX.Business.Common;
using JALRINEX.Common;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace JALRINEX.Business.Batch_Process
{
    public class SendZALVOLORDebtorReport : ISendZALVOLORDebtorReport
    {
        public IRBCDebtorReport ZALVOLORDebtorReport { get; set; }
        public IRBCDebtorReportRepository ZALVOLORDebtorReportRepository { get; set; }
        /// <summary>
        /// An explicit interface implementation with its own backing value; the constructor sets
        /// only the public property above, so this one stays null unless assigned.
        /// </summary>
        IRBCReportRepository ISendZALVOLORDebtorReport.ZALVOLORDebtorReportRepository { get; set; }

        public SendZALVOLORDebtorReport()
        {
            ZALVOLORDebtorReportRepository = new ZALVOLORDebtorReportRepository();
            this.ZALVOLORDebtorReport = new ZALVOLORDebtorReport(ZALVOLORDebtorReportRepository);
        }

        public void GenerateZALVOLORDebtorReport()
        {
            try
            {
                string filename = ConfigurationManager.AppSettings["ZALVOLORDebtorReportFileName"];
                string filepath = ConfigurationManager.AppSettings["ZALVOLORDebtorReportPath"];
                string destFilepath = ZALVOLORDebtorReport.ExportZALVOLORDebtorReport(filename, filepath);
                sendReportToEmails(destFilepath);
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so a failed export stops before any
                // email is sent.
                throw;
            }
        }

        public void sendReportToEmails(string filepath)
        {
            // A missing setting throws here. Split never returns null or an empty array, so the
            // check below in effect tests only filepath; entries are not trimmed, so "a, b" keeps
            // " b" with its space.
            string[] mailRecipientList = ConfigurationManager.AppSettings["ZALVOLORDebtorReportEmails"].Split(',');
            var listCCMails = new List<string>();
            if (mailRecipientList != null && mailRecipientList.Length > 0 && filepath != null)
            {
                listCCMails.Add(filepath);
                // The message is an ExpandoObject whose Email holds every recipient and whose
                // Attachments holds the single report path, wrapped in a one-item list for
                // EmailServices.
                dynamic ToMail = new System.Dynamic.ExpandoObject();
                List<dynamic> destinationMails = new List<dynamic>();
                ToMail.Email = mailRecipientList;
                ToMail.Attachments = listCCMails.ToArray();
                destinationMails.Add(ToMail);
                EmailServices emailServices = new EmailServices();
                emailServices.SendZALVOLORDebtorReportEmail(destinationMails);
            }

        }
    }
}
