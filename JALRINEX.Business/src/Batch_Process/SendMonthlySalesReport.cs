/*
 * Creates the monthly sales report file and emails it to the addresses listed in configuration.
 * The run starts in GenerateMonthlySalesReport, which reads the name and path settings and calls
 * the export. It ends in sendReportToEmails, which sends the returned path as the single
 * attachment of one message through EmailServices.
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
    public class SendMonthlySalesReport : ISendMonthlySalesReport
    {
        public IMonthlySalesReport MonthlySalesReport { get; set; }
        public IMonthlySalesReportRepository MonthlySalesReportRepository { get; set; }

        /// <summary>
        /// The repository and the report object are created together, with the report wrapping this
        /// repository; either public property can be swapped afterwards.
        /// </summary>
        public SendMonthlySalesReport()
        {
            MonthlySalesReportRepository = new MonthlySalesReportRepository();
            MonthlySalesReport = new MonthlySalesReport(MonthlySalesReportRepository);

        }

        
        public void GenerateMonthlySalesReport()
        {
            try
            {
                var monthlySalesReportFileName = ConfigurationManager.AppSettings["MonthlySalesReportFileName"];
                var monthlySalesReportFilePath = ConfigurationManager.AppSettings["MonthlySalesReportPath"];
                var filepath = MonthlySalesReport.ExportMonthlySalesReport(monthlySalesReportFileName, monthlySalesReportFilePath);
                sendReportToEmails(filepath);
            }
            catch (Exception e)
            {
                // The caught exception is rethrown unchanged.
                throw;
            }
        }
        public void sendReportToEmails(string filepath)
        {
            // Splitting on ',' keeps empty and space-padded pieces as they are, so "a,,b" gives
            // three entries, one of them empty.
            var users = ConfigurationManager.AppSettings["MonthlySalesReportEmails"].Split(',');
            var files = new List<string>();
            if (users != null && users.Length > 0 && filepath != null)
            {

                files.Add(filepath); //this has to be a list with one or more values
                                     //Plumb the email
                dynamic email = new ExpandoObject();
                email.Email = users; //string with one or more email address
                email.Attachments = files.ToArray(); //files needs to be an array of string here for the attachment
                var emailsList = new List<dynamic>();
                emailsList.Add(email);
                // The local variable reuses the class name EmailServices; the call below goes
                // through this instance.
                var EmailServices = new EmailServices();
                EmailServices.SendMonthlySalesReportEmail(emailsList);

            }
        }
    }
}
