/*
 * Exports the monthly AR aging report and the monthly customer aging report, then emails both in
 * one message. The constructor wires a new MonthlyAgingReportRespository into a
 * MonthlyAgingReport. GenerateMonthlyAgingReport reads a name and folder for each file from app
 * settings and collects the two returned paths. sendReportToEmails attaches only the paths that
 * exist on disk and passes one dynamic payload to EmailServices.
 */
using JALRINEX.Business.Common;
using JALRINEX.Repository;
using Ninject;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Dynamic;

/*******************************************
    Monthly AR Report
 ********************************************/
namespace JALRINEX.Business.Batch_Process
{
    #region MonthlyARAgingReport 

    #region Interface
    /// <summary>
    /// Exposes the report builder and its repository so either can be replaced after construction.
    /// </summary>
    public interface ISendMonthlyARandCustomerAgingReport
    {
        IMonthlyAgingReport MonthlyAgingReport { get; set; }
        IMonthlyAgingReportRepository MonthlyAgingReportRepository { get; set; }
    }
    #endregion


    #region Class
    public class SendMonthlyARandCustomerAgingReport : ISendMonthlyARandCustomerAgingReport
    {

        public IMonthlyAgingReport MonthlyAgingReport { get; set; }
        public IMonthlyAgingReportRepository MonthlyAgingReportRepository { get; set; }

        public SendMonthlyARandCustomerAgingReport()
        {
            MonthlyAgingReportRepository = new MonthlyAgingReportRespository();
            MonthlyAgingReport = new MonthlyAgingReport(MonthlyAgingReportRepository);
        }

        public void GenerateMonthlyAgingReport()
        {

            try
            {
                // The array has four slots, but only the first two are filled, so slots 2 and 3
                // stay null.
                var filePath = new String[4];

                string fileName = System.Configuration.ConfigurationManager.AppSettings["MonthlyARAgingReportFileName"];
                string path = System.Configuration.ConfigurationManager.AppSettings["MonthlyARAgingReportPath"];
                filePath[0] = MonthlyAgingReport.ExportMonthlyARAgingReport(fileName, path);

                string fileName2 = System.Configuration.ConfigurationManager.AppSettings["MonthlyCustomerReportFileName"];
                string path2 = System.Configuration.ConfigurationManager.AppSettings["MonthlyCustomerReportPath"];
                filePath[1] = MonthlyAgingReport.ExportMonthlyCustomerAgingReport(fileName2, path2);

                // A failure in either export throws before any email is sent.
                sendReportToEmails(filePath);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Split never returns null, so the guard only blocks a null array, and a missing emails
        /// setting throws at Split.
        /// </summary>
        public void sendReportToEmails(string[] filepath)
        {
            string emails = ConfigurationManager.AppSettings["MonthlyAgingReportEmails"];
            string[] emailAddresses = emails.Split(',');
            List<string> listofAttachments = new List<string>();

            if (emailAddresses != null && emailAddresses.Length > 0 && filepath != null)
            {
                // Checking whether file exists.
                for (int i = 0; i < filepath.Length; i++)
                {
                    // File.Exists returns false for null, so the two unused slots are skipped
                    // along with any path that was not written.
                    if (File.Exists(filepath[i]))
                    {
                        listofAttachments.Add(filepath[i]);
                    }
                }

                // If no file exists, the Attachments array is empty and the email is still handed
                // to the service.
                dynamic dynamicResultForEmailSendgrid = new ExpandoObject();
                dynamicResultForEmailSendgrid.Email = emailAddresses;
                dynamicResultForEmailSendgrid.Attachments = listofAttachments.ToArray();

                List<dynamic> data = new List<dynamic>();
                data.Add(dynamicResultForEmailSendgrid);

                EmailServices sr = new EmailServices();
                sr.SendMonthlyARAgingReportEmail(data);
            }
        }


    }
    #endregion

    #endregion

}
