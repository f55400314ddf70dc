/*
 * Produces the daily sales report and mails it. The constructor wires a new
 * DailySalesReportRepository into a DailySalesReport. GenerateDailySalesReport reads the file name
 * and folder from app settings, has the report write the file, and sends the returned path to
 * sendReportToEmails. That method builds the recipient list and one dynamic payload for
 * EmailServices.
 */
using ClosedXML.Excel;
using JALRINEX.Business.Common;
using JALRINEX.Repository;
using Ninject;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Dynamic;

/*******************************************
    Daily Sales Report Conf
 ********************************************/
namespace JALRINEX.Business.Batch_Process
{
    #region Daily Sales Report



    #region Class
    public class SendDailySalesReport : ISendDailySalesReport
    {

        public IDailySalesReport DailySalesReport { get; set; }
        public IDailySalesReportRepository DailySalesReportRepository { get; set; }

        public SendDailySalesReport()
        {
            DailySalesReportRepository = new DailySalesReportRepository();
            DailySalesReport = new DailySalesReport(DailySalesReportRepository);
        }

        public void GenerateDailySalesReport()
        {
            try
            {
                string fileName = System.Configuration.ConfigurationManager.AppSettings["DailySalesReportFileName"];
                string path = System.Configuration.ConfigurationManager.AppSettings["DailySalesReportPath"];
                // The report returns the path of the file it wrote, and that path becomes the
                // single attachment.
                var filePath = DailySalesReport.ExportDailySalesReport(fileName, path);
                sendReportToEmails(filePath);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// The comma-separated setting is split as it stands, so spaces after commas remain in the
        /// addresses. A missing setting throws at Split, and a null path sends nothing.
        /// </summary>
        public void sendReportToEmails(string filepath)
        {
            string emails = ConfigurationManager.AppSettings["DailySalesReportEmails"];
            string[] emailAddresses = emails.Split(',');
            List<string> listofAttachments = new List<string>();

            if (emailAddresses != null && emailAddresses.Length > 0 && filepath != null)
            {
                listofAttachments.Add(filepath);


                // The payload has the same Email and Attachments shape as the other batch senders,
                // wrapped in a one-item list.
                dynamic dynamicResultForEmailSendgrid = new ExpandoObject();
                dynamicResultForEmailSendgrid.Email = emailAddresses;
                dynamicResultForEmailSendgrid.Attachments = listofAttachments.ToArray();

                List<dynamic> data = new List<dynamic>();
                data.Add(dynamicResultForEmailSendgrid);

                EmailServices sr = new EmailServices();
                sr.SendDailySalesReportEmail(data);
            }
        }


    }
    #endregion

    #endregion

}
