/*
 * Runs the customer statement batch, writing progress to the log file named by
 * CustomerStatementLogPath. For each customer in the statement lookup, it fetches the contact
 * emails and the statement data. A customer with no contacts or an empty statement section is
 * logged and skipped. Otherwise the statement is saved to a file and sent to that customer's
 * contacts. Any exception is logged and ends the run, so later customers are not processed.
 */
using JALRINEX.Repository;
using System;
using System.Configuration;
using System.Dynamic;

using JALRINEX.Models;


namespace JALRINEX.Business.Batch_Process
{
    public class SendCustomerStatments : ISendCustomerStatments
    {
        /// <summary>
        /// Property to Get / Set CustomerStatement Repository.
        /// </summary>
        public ICustomerStatementRepository Repository { get; set; }

        /// <summary>
        /// Supplies the list of customers to run statements for.
        /// </summary>
        public ICustomerDetailRepository CustRepository { get; set; }

        /// <summary>
        /// Property to Get / Set CustomerStatement business.
        /// </summary>
        public ICustomerStatement CustomerStatement { get; set; }

        /// <summary>
        /// Parameterless constructor to initialize objects.
        /// </summary>
        public SendCustomerStatments()
        {
            Repository = new CustomerStatementRepository();
            CustRepository = new CustomerDetailRepository();
            CustomerStatement = new CustomerStatement(Repository);
        }


        #region Customer Statement Report Send To CustomerContacts
        /// <summary>
        /// Static, so it is read from configuration once, when the type is first used, and shared
        /// by every instance.
        /// </summary>
        public static string errorPath = ConfigurationManager.AppSettings["CustomerStatementLogPath"];
        public void generateCustomerStatementandSendFile()
        {
            try
            {
                JALRINEX.Common.FileProcessor.WriteToFile("Send Customer Statements Service Started {0}", errorPath);
                JALRINEX.Common.FileProcessor.WriteToFile("Detailed Logging : ", errorPath);
                // Only the date and time part varies, formatted as MMddyyyy-hhmmss with a 12-hour
                // hour.
                string GeneratedFile = ConfigurationManager.AppSettings["CustomerStatementsPath"] + ConfigurationManager.AppSettings["CustomerStatementFileName"] + "_" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".csv";
                JALRINEX.Common.FileProcessor.WriteToFile("Local File Path:" + GeneratedFile, errorPath);
                //****************JALRINEX Delineation of Customers to Start*****************
                foreach (BaseLookup item in CustRepository.GetCustomerLookupforStatements())
                {
                    // Convert.ToInt32 throws on a non-numeric value; the catch below then logs it
                    // and stops the whole loop.
                    int CustomerId = Convert.ToInt32(item.value);
                    var contacts = Repository.getCustomerContactsEmails(CustomerId);
                    if (contacts == null || contacts.Count == 0)
                    {
                        JALRINEX.Common.FileProcessor.WriteToFile("No Customer Contacts to send Statments for Customer : " + item.text + " with CustomerId : " + item.value, errorPath);
                        continue;
                    }

                    ReportExportModel rprt = CustomerStatement.GetCustomerStatementReportData(CustomerId);

                    // The statement data must have at least two sections, and both the first and
                    // the second need rows; a statement with either one empty is not sent.
                    if (rprt == null || rprt.ReportDataCollection == null || rprt.ReportDataCollection[0].ReportData.Count == 0 || rprt.ReportDataCollection[1].ReportData.Count == 0)
                    {
                        JALRINEX.Common.FileProcessor.WriteToFile("No Customer Statments Data to Send for Customer : " + item.text + " with CustomerId : " + item.value, errorPath);
                        continue;
                    }
                    // The customer's display text is passed to the save and send steps, with the
                    // saved file's path then used for sending.
                    string file = CustomerStatement.SaveCustomerStatementFile(rprt, item.text); 
                    CustomerStatement.sendCustomerStatementToContacts(CustomerId, item.text, file);
                }
                JALRINEX.Common.FileProcessor.WriteToFile("Send Customer Statements Service Stopped {0}", errorPath);
                //*********JALRINEX Delineation of Customers Ended*****************
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller sees the run finish
                // normally.
                JALRINEX.Common.FileProcessor.WriteToFile("Send Customer Statements Service Error on: {0} " + ex.Message + ex.StackTrace, errorPath);
            }
        }

     
        #endregion
    }
}
