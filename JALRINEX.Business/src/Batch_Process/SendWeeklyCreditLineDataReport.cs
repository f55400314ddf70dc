/*
 * Builds the weekly credit line data report and emails it. The constructor links a repository to
 * the report exporter. GenerateWeeklyCreditLineDataReport reads the file name and folder from app
 * settings and has the exporter write the file. It then passes the returned path to
 * sendReportToEmails, which attaches that file and sends it to a comma-separated list of
 * recipients taken from app settings.
 */
#region Using Directives

using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Linq;

#endregion

namespace JALRINEX.Business.Batch_Process
{
    public class SendWeeklyCreditLineDataReport : ISendWeeklyCreditLineDataReport
    {
        #region Instantiation

        public IWeeklyCreditLineDataReport WeeklyCreditLineDataReport { get; set; }
        public IWeeklyCreditLineDataReportRepository WeeklyCreditLineDataReportRepository { get; set; }

        public SendWeeklyCreditLineDataReport()
        {
            WeeklyCreditLineDataReportRepository = new WeeklyCreditLineDataReportRepository();
            this.WeeklyCreditLineDataReport = new WeeklyCreditLineDataReport(WeeklyCreditLineDataReportRepository);
        }

        #endregion
        public void GenerateWeeklyCreditLineDataReport()
        {
            try
            {
                string fileName = ConfigurationManager.AppSettings["WeeklyCreditLineDataReportFileName"];
                string path = ConfigurationManager.AppSettings["WeeklyCreditLineDataReportPath"];

                // The path returned here is the attachment; if it is null, sendReportToEmails
                // sends nothing.
                string filepath = WeeklyCreditLineDataReport.ExportWeeklyCreditLineDataReport(fileName, path);
                
                sendReportToEmails(filepath);
            }
            catch (Exception)
            {

                // Rethrows the original exception with its stack trace intact.
                throw;
            }            
        }
        
        public void sendReportToEmails(string filepath)
        {
           String[] emailAccounts = ConfigurationManager.AppSettings["WeeklyCreditLineDataReportEmails"].Split(',');

            List<string> attachments = new List<string>();
            if (emailAccounts != null && emailAccounts.Length != 0 && filepath != null)
            {
                attachments.Add(filepath);
                // The dynamic object carries Email and Attachments arrays and is wrapped in a list
                // for the email service.
                dynamic email = new ExpandoObject();
                List<Object> emailParams = new List<Object>();

                email.Email = emailAccounts;
                email.Attachments = attachments.ToArray();
               
                emailParams.Add(email);

                  Common.EmailServices common = new Common.EmailServices();
                  common.SendWeeklyCreditLineDataReportEmail(emailParams);
            }
        }
    }
}
