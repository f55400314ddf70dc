/*
 * Produces the customer aging by invoice date report and emails it. The constructor wires a new
 * InvoiceDateAgingRepository into a CustomerAgingInvoiceDateReport.
 * GenerateCustomerAgingInvoiceDateReport reads the file name and folder from app settings, has the
 * report write the file, and passes the returned path to sendReportToEmails. That method reads the
 * recipient list from settings and hands a single dynamic payload to EmailServices.
 */
using JALRINEX.Business.Common;
using JALRINEX.Repository;
using Ninject;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Dynamic;

/*******************************************
    Send Customer Aging By Invoice Date Conf
 ********************************************/
namespace JALRINEX.Business.Batch_Process
{
    #region Send Customer Aging By Invoice Date



    #region Class
    public class SendCustomerAgingByInvoiceDate : ISendCustomerAgingByInvoiceDate
    {

        public ICustomerAgingInvoiceDateReport CustomerAgingInvoiceDateReport { get; set; }
        public IInvoiceDateAgingRepository Repository { get; set; }
        /// <summary>
        /// This explicit interface property is separate from the public Repository above. The
        /// constructor sets only the public one, so when read through the interface this property
        /// starts as null.
        /// </summary>
        IInvoiceDateAgingRepository ISendCustomerAgingByInvoiceDate.Repository { get; set; }

        public SendCustomerAgingByInvoiceDate()
        {
            Repository = new InvoiceDateAgingRepository();
            CustomerAgingInvoiceDateReport = new CustomerAgingInvoiceDateReport(Repository);
        }

        public void GenerateCustomerAgingInvoiceDateReport()
        {
            try
            {

                string fileName = System.Configuration.ConfigurationManager.AppSettings["CustomerSummaryAgingFileName"];
                string path = System.Configuration.ConfigurationManager.AppSettings["CustomerSummaryAgingPath"];
                string filePath = CustomerAgingInvoiceDateReport.ExportCustomerAgingInvoiceDateReport(fileName, path);
                sendReportToEmails(filePath);
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw passes any failure to the caller with its original
                // stack trace.
                throw;
            }
        }

        /// <summary>
        /// Split never returns null and always yields at least one element, so the guard only
        /// really tests filepath. A missing setting throws at Split, and spaces after commas stay
        /// inside the addresses.
        /// </summary>
        public void sendReportToEmails(string filepath)
        {
            string emails = ConfigurationManager.AppSettings["CustomerSummaryAgingEmails"];
            string[] emailAddresses = emails.Split(',');
            List<string> listofAttachments = new List<string>();

            if (emailAddresses != null && emailAddresses.Length > 0 && filepath != null)
            {
                listofAttachments.Add(filepath);


                // The email service receives a one-item list whose object carries an Email array
                // and an Attachments array.
                dynamic dynamicResultForEmailSendgrid = new ExpandoObject();
                dynamicResultForEmailSendgrid.Email = emailAddresses;
                dynamicResultForEmailSendgrid.Attachments = listofAttachments.ToArray();

                List<dynamic> data = new List<dynamic>();
                data.Add(dynamicResultForEmailSendgrid);

                EmailServices sr = new EmailServices();
                sr.SendCustomerAgingInvoiceReportEmail(data);
            }
        }


    }
    #endregion

    #endregion

}
