/*
 * Turns each entry of a caller-supplied sequence into an EmailModel and passes it to SendEmail
 * along with an HTML template file name, so each entry yields one message. The six methods share
 * this shape and differ only in sender address, subject text and template name. Entries are read
 * through dynamic binding, so at runtime each one must expose Email and Attachments members. A
 * failure on any entry stops the loop and is rethrown to the caller, and messages for earlier
 * entries have already been handed off.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using JALRINEX.Models;
using JALRINEX.Common;
using JALRINEX.Common.Utils;
using JALRINEX.Common.Constants;
using ClosedXML.Excel;
using JALRINEX.Common.Models;
using JALRINEX.Repository;
using JALRINEX.Common.Utils.File;

namespace JALRINEX.Business.Common
{
   public partial class EmailServices
    {
        /// <summary>
        /// Method for sending email to Customer Statement for current month as attachment
        /// </summary>
        /// <param name="modelList">Customer Statement Detail with email address</param>
        /// <param name="customerName">Customer name for subject in email</param>
        public void SendCustomerStatementEmail(dynamic modelList, string customerName)
        {
            // customerName is fixed for the whole call, so every recipient in modelList gets the
            // same subject; a null name concatenates as empty text.
            try
            {
                // modelList is bound at runtime and must be enumerable; an empty sequence sends
                // nothing and returns normally.
                foreach (dynamic item in modelList)
                {
                    // Email and Attachments are looked up by name on each item when this runs; an
                    // item lacking either raises a runtime binder exception, which ends the loop.
                    EmailModel emailModel = new EmailModel()
                    {
                        FromAddress = "statements@mail.example",
                        ToAddress = item.Email,
                        Subject = "Harborview’s Monthly Customer Statement for " + customerName,
                        Attachments = item.Attachments
                    };
                    // Each item is sent before the next is built, so a throw here leaves earlier
                    // recipients already processed.
                    SendEmail(emailModel, "CustomerStatemenent.html");
                }

            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Method for sending daily email to respective Customer after generating ADMIN AGENT Exception Report
        /// </summary>
        /// <param name="modelList">List of Customer with its corresponding Email address and attachments</param>
        public void SendClientReportEmail(dynamic modelList)
        {
            // Same per-item flow as the statement method, with a fixed daily subject and the
            // ClientReports template; the subject string keeps its trailing space as written.
            try
            {
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel()
                    {
                        FromAddress = "info@mail.example",
                        ToAddress = item.Email,
                        Subject = "Daily Reports ",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "ClientReports.html");
                }

            }
            catch (Exception ex) { throw ex; }
        }


        /// <summary>
        /// Method for sending Monthly email to respective Customer after generating ADMIN AGENT Exception Report
        /// </summary>
        /// <param name="modelList">List of Customer with its corresponding Email address and attachments</param>
        public void SendClientMonthlyReportEmail(dynamic modelList)
        {
            // Identical to the daily variant except for the subject and the MonthlyClientReports
            // template, so changing the shared shape means editing each method separately.
            try
            {
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel()
                    {
                        FromAddress = "info@mail.example",
                        ToAddress = item.Email,
                        Subject = "Monthly Client Reports ",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "MonthlyClientReports.html");
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Sends one email per entry with the transaction summary subject and template; there is no
        /// name parameter, so all recipients get the same subject.
        /// </summary>
        public void SendTransactionSummaryReportEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel()
                    {
                        FromAddress = "info@mail.example",
                        ToAddress = item.Email,
                        Subject = "Transaction Summary Report ",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "TransactionSummaryReport.html");
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// The daily and monthly ZALVOLOR extracts differ only in the subject suffix and the
        /// template name.
        /// </summary>
        public void SendZALVOLORReportEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel()
                    {
                        FromAddress = "info@mail.example",
                        ToAddress = item.Email,
                        Subject = "JALRINEX BBC Extract",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "ZALVOLORReport.html");
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Each entry's Attachments value is assigned straight to the model, so the caller decides
        /// which files go to which address.
        /// </summary>
        public void SendZALVOLORMonthlyReportEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel()
                    {
                        FromAddress = "info@mail.example",
                        ToAddress = item.Email,
                        Subject = "JALRINEX BBC Extract - Monthly",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "ZALVOLORMonthlyReport.html");
                }
            }
            catch (Exception ex) { throw ex; }
        }
    }
}
