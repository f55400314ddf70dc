/*
 * Sends one notification email per entry of a dynamic list, for three cases: a missing verified
 * report, a technical problem while handling it, and a data problem in an uploaded file. Each
 * method reads Email, Attachments and case-specific fields from each entry at run time. It fills
 * an EmailModel with a fixed sender and subject, then passes it to SendEmail along with the name
 * of an HTML template.
 */
using JALRINEX.Models;
using System;
using System.IO;

namespace JALRINEX.Business.Common
{
    public partial class EmailServices
    {
        //To send email when no file / file not received
        public void SendNoFileNotificationEmail(dynamic modelList)
        {
            try
            {
                // Entries are dynamic, so a missing member such as Email or CheckedOn only fails
                // at run time and ends the loop; emails for earlier entries have already gone out.
                foreach (dynamic list in modelList)
                {
                    // HeaderName and HeaderValue pair up by position, so "DateTime" takes
                    // CheckedOn, formatted as two-digit day, short month name and four-digit year.
                    var model = new EmailModel
                    {
                        FromAddress = "info@notifications.example",
                        ToAddress = list.Email,
                        Subject= "Missing Verified Report ",
                        Attachments= list.Attachments,
                        HeaderName =new string[] { "DateTime" },
                        HeaderValue = new string[] { list.CheckedOn.ToString("dd-MMM-yyyy")},
                    };
                    SendEmail(model, "MissingVerificationReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //To send email of internal error occured / error while updating data 
        public void SendInternalErrorVerificationEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic list in modelList)
                {
                    // Both header arrays must stay in the same order: ErrorMessage first, then
                    // DateTime.
                    var model = new EmailModel
                    {
                        FromAddress = "info@notifications.example",
                        ToAddress = list.Email,
                        Subject = "Technical Issue in Verified Report ",
                        Attachments = list.Attachments,
                        HeaderName = new string[] { "ErrorMessage", "DateTime"},
                        HeaderValue = new string[]{ list.ErrorMessage, list.CheckedOn.ToString("dd-MMM-yyyy") },
                    };
                    SendEmail(model, "TechnicalIssueVerificationReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //To send email of data issue in uploaded file 
        public void SendClientErrorEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic list in modelList)
                {
                    // Unlike the other two notices, this one carries only the error message and no
                    // date header.
                    var model = new EmailModel
                    {
                        FromAddress = "info@notifications.example",
                        ToAddress = list.Email,
                        Subject = "Client Issue in Verification File",
                        HeaderName = new string[]{ "ErrorMessage"},
                        HeaderValue = new string[]{ list.ErrorMessage },
                        Attachments = list.Attachments,
                    };
                    SendEmail(model, "ClientIssueVerificationFile.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
