using JALRINEX.Repository;
using System;
using System.Configuration;
using System.Dynamic;

using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business.Batch_Process
{
    /// <summary>
    /// Exports the GL trial balance and e-mails it to the addresses in GLTrialBalanceReportEmails.
    /// </summary>
    public class SendGLTrialBalanceReport : ISendGLTrialBalanceReport
    {
        /// <summary>
        /// Property to Get/Set GLTrialBalanceReport business.
        /// </summary>
        public IGLTrialBalanceReport GLTrialBalanceReport { get; set; }

        /// <summary>
        /// Property to Get/Set GLTrialBalanceReportRepository repository.
        /// </summary>
        public IGLTrialBalanceReportRepository GLTrialBalanceReportRepository { get; set; }

        /// <summary>
        /// Parameterless constructor to initialize objects.
        /// </summary>
        public SendGLTrialBalanceReport()
        {
            GLTrialBalanceReportRepository = new GLTrialBalanceReportRepository();
            GLTrialBalanceReport = new GLTrialBalanceReport(GLTrialBalanceReportRepository);
        }

        /// <summary>
        /// This Method will generate the GL Trial Balance report and send it to emails specified in web.config
        /// </summary>
        public void GenerateGLTrialBalanceReport()
        {
            try
            {
                string FileName = System.Configuration.ConfigurationManager.AppSettings["GLTrialBalanceReportFileName"];
                string ReportPath = System.Configuration.ConfigurationManager.AppSettings["GLTrialBalanceReportPath"];

                // The returned path is attached as is, without checking that the file exists.
                string reportGenerated = GLTrialBalanceReport.ExportGLTrialBalanceReport(FileName, ReportPath);

                sendReportToEmails(reportGenerated);
            }
            catch (Exception)
            {
                // Rethrown so the scheduler sees the failure; nothing is e-mailed if the export
                // throws.
                throw;
            }
        }


        /// <summary>
        /// This Method will send the GL Trial Balance report to emails specified in web.config
        /// </summary>
        public void sendReportToEmails(string filepath)
        {
            //Send report to email addresses from web.configuration
            string[] emailaddressrecipients = System.Configuration.ConfigurationManager.AppSettings["GLTrialBalanceReportEmails"].Split(',');
            List<string> fullPathAttachments = new List<string>();
            // Split always returns at least one element, so only a null path stops the send; a
            // missing config key throws on Split.
            if (emailaddressrecipients != null && emailaddressrecipients.Length > 0 && filepath != null)
            {
                //Add the filepath we've created to a list of strings
                fullPathAttachments.Add(filepath);
                //Create an email data object
                dynamic sendEmail = new ExpandoObject();
                // Email and Attachments are read by name in the e-mail service, so keep these
                // member names.
                sendEmail.Email = emailaddressrecipients;
                sendEmail.Attachments = fullPathAttachments.ToArray();
                //Make a list of emails
                var sendEmailsList = new List<dynamic>();
                sendEmailsList.Add(sendEmail);
                //create a new email using our emailservice
                var aWSSesEmailProvider = new JALRINEX.Business.Common.EmailServices();
                aWSSesEmailProvider.SendGLTrialBalanceReportEmail(sendEmailsList);
            }
        }
    }
}
