/*
 * Builds the monthly verification report file and emails it to a configured list of addresses.
 * GenerateMonthlyVerificationReport takes the file name and path from settings, and the report
 * object exports the file and returns its path. That path goes to sendReportToEmails, which packs
 * the recipients and the one attachment into a single dynamic message for EmailServices.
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
    public class SendMonthlyVerificationReport : ISendMonthlyVerificationReport
    {
        public IMonthlyVerificationReport MonthlyVerificationReport { get; set; }
        public IMonthlyVerificationReportRepository MonthlyVerificationReportRepository { get; set; }

        /// <summary>
        /// Constructs the default repository and then the report object that depends on it.
        /// </summary>
        public SendMonthlyVerificationReport()
        {
            MonthlyVerificationReportRepository = new MonthlyVerificationReportRepository();
            MonthlyVerificationReport = new MonthlyVerificationReport(MonthlyVerificationReportRepository);

        }

        
        public void GenerateMonthlyVerificationReport()
        {
            try
            {
                // These setting keys begin with "VerificationMonthly" rather than following the
                // class name, so the configuration must use these exact keys.
                var MonthlyVerificationReportFileName = ConfigurationManager.AppSettings["VerificationMonthlyReportFileName"];
                var MonthlyVerificationReportFilePath = ConfigurationManager.AppSettings["VerificationMonthlyReportPath"];
                var filepath = MonthlyVerificationReport.ExportMonthlyVerificationReport(MonthlyVerificationReportFileName, MonthlyVerificationReportFilePath);
                sendReportToEmails(filepath);
            }
            catch (Exception e)
            {
                throw;
            }
        }
        public void sendReportToEmails(string filepath)
        {
            var users = ConfigurationManager.AppSettings["VerificationMonthlyReportEmails"].Split(',');
            var files = new List<string>();
            // Only a non-null export path leads to an email; otherwise the method ends quietly.
            if (users != null && users.Length > 0 && filepath != null)
            {

                files.Add(filepath); //this has to be a list with one or more values
                                     //Plumb the email
                dynamic email = new ExpandoObject();
                email.Email = users; //string with one or more email address
                email.Attachments = files.ToArray(); //files needs to be an array of string here for the attachment
                // The EmailServices call takes a list of messages, although only one email is
                // built here.
                var emailsList = new List<dynamic>();
                emailsList.Add(email);
                EmailServices helper = new EmailServices();
                helper.SendMonthlyVerificationReportEmail(emailsList);

            }
        }
    }
}
