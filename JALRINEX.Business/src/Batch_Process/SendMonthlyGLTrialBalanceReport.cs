/*
 * Exports the monthly GL trial balance report to a file and mails it to a configured recipient
 * list. The generate method pulls the file name and target path from app settings and lets the
 * report object export the file and return the written path. It then hands that path to
 * sendReportToEmails, which wraps the recipients and the attachment in one dynamic message for
 * EmailServices.
 */
using JALRINEX.Business.Common;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Linq;
using System.Web;


namespace JALRINEX.Business.Batch_Process
{
    public class SendMonthlyGLTrialBalanceReport : ISendMonthlyGLTrialBalanceReport
    {
        public IMonthlyGLTrialBalanceReport MonthlyGLTrialBalanceReport { get; set; }
        public IMonthlyGLTrialBalanceReportRepository MonthlyGLTrialBalanceReportRepository { get; set; }

        /// <summary>
        /// The report object is built around the repository created just before it, so both share
        /// that one repository instance.
        /// </summary>
        public SendMonthlyGLTrialBalanceReport()
        {
            MonthlyGLTrialBalanceReportRepository = new MonthlyGLTrialBalanceReportRepository();
            MonthlyGLTrialBalanceReport = new MonthlyGLTrialBalanceReport(MonthlyGLTrialBalanceReportRepository);

        }

        
        public void GenerateMonthlyGLTrialBalanceReport()
        {
            try
            {
                var monthlyGLTrialBalanceReportFileName = ConfigurationManager.AppSettings["MonthlyGLTrialBalanceReportFileName"];
                var monthlyGLTrialBalanceReportFilePath = ConfigurationManager.AppSettings["MonthlyGLTrialBalanceReportPath"];
                var filepath = MonthlyGLTrialBalanceReport.ExportMonthlyGLTrialBalanceReport(monthlyGLTrialBalanceReportFileName, monthlyGLTrialBalanceReportFilePath);
                sendReportToEmails(filepath);
            }
            catch (Exception e)
            {
                // The exception is rethrown with its stack intact, so callers see the failure from
                // the export or the send.
                throw;
            }
        }
        public void sendReportToEmails(string filepath)
        {
            // Recipients come from one comma-separated setting; "a,b" becomes two entries, and a
            // value with no comma becomes a single entry.
            var users = ConfigurationManager.AppSettings["MonthlyGLTrialBalanceReportEmails"].Split(',');
            var files = new List<string>();
            // A null path from the export skips the send silently.
            if (users != null && users.Length > 0 && filepath != null)
            {

                files.Add(filepath); //this has to be a list with one or more values
                                     //Plumb the email
                dynamic email = new ExpandoObject();
                email.Email = users; //string with one or more email address
                email.Attachments = files.ToArray(); //files needs to be an array of string here for the attachment
                var emailsList = new List<dynamic>();
                emailsList.Add(email);
                EmailServices helper = new EmailServices();
                helper.SendMonthlyGLTrialBalanceReportEmail(emailsList);

            }
        }
    }
}
