/*
 * Builds and sends notification emails through SendEmail, one per item of a dynamically typed
 * list, or one for a single dynamic detail. The report methods pass each item's Email and
 * Attachments through unchanged, with a fixed subject and template. The login methods wrap single
 * addresses in one-element arrays and pass name/value pairs for the template. Members of the
 * dynamic inputs are bound at run time, so a missing member fails only when its line runs, and any
 * exception is rethrown to the caller.
 */
using JALRINEX.Common.Constants;
using JALRINEX.Common.Helpers;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Web;

namespace JALRINEX.Business.Common
{
    public partial class EmailServices
    {
        #region Send Verification Analysis Report Email
        /// <summary>
        /// modelList must be enumerable at run time, and each item needs Email and Attachments
        /// members; an empty list sends nothing.
        /// </summary>
        public void SendVerificationAnalysisReportEmail(dynamic modelList)
        {
            try
            {
                // Emails go out one at a time, so if a send throws, the earlier emails have
                // already gone and the later items are skipped.
                foreach (dynamic model in modelList)
                {
                    EmailModel email = new EmailModel()
                    {
                        FromAddress = "info@mailer.example",
                        ToAddress = model.Email,
                        Subject = "Verification Analysis Report",
                        Attachments = model.Attachments
                    };
                    SendEmail(email, "VerificationAnalysisReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region Send ZALVOLOR Debtor Report Email
        /// <summary>
        /// Same flow as the verification report; only the subject and the template name differ.
        /// </summary>
        public void SendZALVOLORDebtorReportEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic model in modelList)
                {
                    EmailModel email = new EmailModel()
                    {
                        FromAddress = "info@mailer.example",
                        ToAddress = model.Email,
                        Subject = "Debtor Aging Top 100",
                        Attachments = model.Attachments
                    };
                    SendEmail(email, "ZALVOLORDebtorReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region Send Customer Aging Invoice Report Email
        /// <summary>
        /// Same per-item flow again, with its own subject and template.
        /// </summary>
        public void SendCustomerAgingInvoiceReportEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic model in modelList)
                {
                    EmailModel email = new EmailModel()
                    {
                        FromAddress = "info@mailer.example",
                        ToAddress = model.Email,
                        Subject = "Customer Summary Aging - by Invoice Date",
                        Attachments = model.Attachments
                    };
                    SendEmail(email, "CustomerSummaryAgingByInvoiceDate.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region Send Client New User Login Notification
        public void SendClientLoginSetupNotification(dynamic modelList)
        {
            try
            {
                foreach (dynamic model in modelList)
                {
                    // Each item needs Email, CCEmail, RecipientsName, UserId and Password members.
                    EmailModel email = new EmailModel()
                    {
                        FromAddress = "info@mailer.example",
                        ToAddress = new string[] { model.Email },
                        CC = new string[] { model.CCEmail },
                        HeaderName = new string[] { "RecipientsName", "UserId", "Password" },
                        HeaderValue = new string[] { model.RecipientsName ?? "", model.UserId ?? "", model.Password ?? "" },
                        Subject = "New User Set Up - Login Information Email"
                    };

                    SendEmail(email, "ClientLoginSetup.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region Send Client User Change or Reset Login Notification
        /// <summary>
        /// Sends exactly one email for a single detail object; unlike the setup notification, it
        /// carries no UserId pair.
        /// </summary>
        public void SendClientLoginChangeNotification(dynamic detail)
        {
            try
            {
                EmailModel email = new EmailModel()
                {
                    FromAddress = "info@mailer.example",
                    ToAddress = new string[] { detail.Email },
                    CC = new string[] { detail.CCEmail },
                    HeaderName = new string[] { "RecipientsName", "Password" },
                    HeaderValue = new string[] { detail.RecipientsName ?? "", detail.Password ?? "" },
                    Subject = "User Change or Reset Password Email Notification"
                };
                SendEmail(email, "ClientLoginChange.html");

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion
    }
}
