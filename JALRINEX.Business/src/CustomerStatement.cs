/*
 * Turns one customer's statement into a PDF report and emails it to that customer's contacts.
 * GetCustomerStatementReportData copies the repository's statement into a new model and packages
 * it with its invoice rows as two named data sets plus page settings. SaveCustomerStatementFile
 * passes that export model to ReportGenerator, which writes a file at a path built from app
 * settings, the customer name and the current time, and returns that path.
 * sendCustomerStatementToContacts attaches the file at that path to one email. The steps therefore
 * run as build, then save, then send.
 */
using JALRINEX.Business.Common;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;

namespace JALRINEX.Business
{
    public class CustomerStatement :  BaseBusiness,JALRINEX.Business.ICustomerStatement
    {
        /// <summary>
        /// Set by the constructor. Supplies the statement data and also the contact emails used
        /// when sending.
        /// </summary>
        public ICustomerStatementRepository Repository { get; set; }
        
        public CustomerStatement(ICustomerStatementRepository repository)
        {
            this.Repository = repository;
        }

        public ReportExportModel GetCustomerStatementReportData(int customerId)
        {
            // When the repository returns null, the statement list stays empty and
            // customerStatementModel keeps its defaults, so the invoice data set below gets the
            // unset CustomerStatementInvoice value.
            CustomerStatementModel customerStatement = Repository.GetCustomerStatementReportData(customerId);
            List<CustomerStatementModel> lstcustomerStatement = new List<CustomerStatementModel>();
            CustomerStatementModel customerStatementModel = new CustomerStatementModel();

            if (customerStatement != null) {
                if (customerStatement.CustomerStatementInvoice != null) {
                    customerStatementModel.CustomerStatementInvoice = customerStatement.CustomerStatementInvoice;
                }
                customerStatementModel.StatementDate = customerStatement.StatementDate;
                customerStatementModel.CustomerAddress = customerStatement.CustomerAddress;
                customerStatementModel.CustomerName = customerStatement.CustomerName;
                customerStatementModel.CustomerId = customerStatement.CustomerId;
                customerStatementModel.City = customerStatement.City;
                customerStatementModel.State = customerStatement.State;
                customerStatementModel.Zip = customerStatement.Zip;
                customerStatementModel.Email = customerStatement.Email;
                customerStatementModel.CurrentAR = customerStatement.CurrentAR;
                customerStatementModel.Days_1_30 = customerStatement.Days_1_30;
                customerStatementModel.Days_31_60 = customerStatement.Days_31_60;
                customerStatementModel.Days_61_90 = customerStatement.Days_61_90;
                customerStatementModel.Days_91 = customerStatement.Days_91;
                customerStatementModel.CurrentAR = customerStatement.CurrentAR;
                customerStatementModel.CustomerNumber = customerStatement.CustomerNumber;
                customerStatementModel.TotalAR = customerStatement.TotalAR;
                lstcustomerStatement.Add(customerStatementModel);
            }

            List<ReportDataCollectionModel> lstReportData = new List<ReportDataCollectionModel>();
            ReportDataCollectionModel customerStatementDataCollection = new ReportDataCollectionModel();
            // The report binds to data by these set names, so renaming either one breaks the
            // binding. The header set holds at most one row.
            customerStatementDataCollection.DataSetName = "dtCustomerStatements";
            customerStatementDataCollection.ReportData = lstcustomerStatement;
            lstReportData.Add(customerStatementDataCollection);

            ReportDataCollectionModel customerStatementInvoiceDataCollection = new ReportDataCollectionModel();
            customerStatementInvoiceDataCollection.DataSetName = "dtInvoiceDetails";
            // Invoice rows are read from the copied model rather than from the repository result,
            // so they stay consistent with the header row above.
            customerStatementInvoiceDataCollection.ReportData = customerStatementModel.CustomerStatementInvoice;
            lstReportData.Add(customerStatementInvoiceDataCollection);

            // The page is 8.3in wide and 11in high, with half-inch top and bottom margins.
            // ReportType selects PDF rendering.
            return new ReportExportModel
            {
                FileName = "CustomerStatement",
                ReportType = "PDF",
                ReportDataCollection = lstReportData,
                ReportName = "rptCustomerStatement.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                  "  <OutputFormat></OutputFormat>" +
                                  "  <PageWidth>8.3in</PageWidth>" +
                                  "  <PageHeight>11in</PageHeight>" +
                                  "  <MarginTop>0.5in</MarginTop>" +
                                  "  <MarginBottom>0.5in</MarginBottom>" +
                                  "</DeviceInfo>",
            };
        }

        public string SaveCustomerStatementFile(ReportExportModel rprt, string customerName)
        {
            var path = System.Configuration.ConfigurationManager.AppSettings["CustomerStatementsPath"] + customerName + "_" + System.Configuration.ConfigurationManager.AppSettings["CustomerStatementFileName"] + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".pdf";
            ReportGenerator.generateReportInPath(rprt, path);
            return path;
        }

        public void sendCustomerStatementToContacts(int customerId,string customerName, string filepath)
        {
            // Addresses shared by several contacts are kept once. If there are no addresses or no
            // file at filepath, nothing is sent and no error is raised.
            var toEmailAddresses = Repository.getCustomerContactsEmails(customerId).Select(x=>x.Email).Distinct().ToArray();
            if (toEmailAddresses != null && toEmailAddresses.Count() > 0 && System.IO.File.Exists(filepath))
            {

                // The single email entry carries every recipient in Email and the one statement
                // file in Attachments.
                dynamic Email = new System.Dynamic.ExpandoObject();
                Email.Email = toEmailAddresses;
                Email.Attachments = new string[] { filepath };
                List<dynamic> lstemails = new List<dynamic>();
                lstemails.Add(Email);

                EmailServices emailService = new EmailServices();
                emailService.SendCustomerStatementEmail(lstemails,customerName);
            }
        }
    }
}
