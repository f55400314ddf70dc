/*
 * Builds and sends templated HTML emails. Three public entry points fill an EmailModel with
 * recipients, subject, placeholder names and values, and attachment paths, then pass it to
 * SendEmail along with a template file name. SendEmail asks createEmailBody for the body, which
 * reads the template from the configured folder and fills its {{Name}} placeholders. It then adds
 * the configured logo, an optional QR image and any attachments, converts the message to MimeKit
 * form, and delivers it through a MailKit SMTP client configured from appSettings.
 */
using JALRINEX.Models;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;

namespace JALRINEX.Business.Common
{
    /// <summary>
    /// Sending email.
    /// </summary>
    public partial class EmailServices
    {
        /// <summary>
        /// Sends the user credentials email.
        /// </summary>
        /// <param name="modelList">The model list.</param>
        public void SendUserCredentialsEmail(dynamic modelList)
        {
            try
            {
                // HeaderName and HeaderValue are matched by position, so the three values must
                // stay in the same order as the three placeholder names. The ?? "" keeps a missing
                // field from reaching the template as null.
                EmailModel emailModel = new EmailModel
                {
                    FromAddress = "info@mailer.example",
                    ToAddress = new string[] { modelList.Email },
                    Subject = "Login Credentials",
                    HeaderName = new[] { "RecipientsName", "UserId", "Password" },
                    HeaderValue = new string[] { modelList.RecipientsName ?? "", modelList.UserId ?? "", modelList.Password ?? "" }
                };
                SendEmail(emailModel, "UserPassword.html");
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Sends the GL trial balance report email.
        /// </summary>
        /// <param name="modelList">The model list.</param>
        public void SendGLTrialBalanceReportEmail(dynamic modelList)
        {
            try
            {
                // Sends one email per item, so each recipient gets a separate message with only
                // its own attachments. Because SendEmail logs its own failures, one failed send
                // does not stop the loop.
                foreach (var item in modelList)
                {
                    // item.Email is assigned directly, so each item must expose a string array of
                    // addresses, and Attachments must be an array of file paths.
                    EmailModel emailModel = new EmailModel
                    {
                        FromAddress = "info@mailer.example",
                        ToAddress = item.Email,
                        Subject = "GL Trial Balance Report",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "GLTrialBalanceReport.html");
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Sends the monthly GL trial balance report email.
        /// </summary>
        /// <param name="modelList">The model list.</param>
        public void SendMonthlyGLTrialBalanceReportEmail(dynamic modelList)
        {
            try
            {
                // Same per-item loop as the trial balance sender, but with the monthly subject and
                // template.
                foreach (var item in modelList)
                {
                    EmailModel emailModel = new EmailModel
                    {
                        FromAddress = "info@mailer.example",
                        ToAddress = item.Email,
                        Subject = "Monthly GL Trial Balance Report",
                        Attachments = item.Attachments
                    };
                    SendEmail(emailModel, "MonthlyGLTrialBalanceReport.html");
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Sends the email.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="templatefilename">The templatefilename.</param>
        public void SendEmail(EmailModel model, string templatefilename)
        {
            try
            {
                //creating email message
                MailMessage mailMessage = new MailMessage();
                mailMessage.To.Add(string.Join(",", model.ToAddress));
                if (model.CC != null)
                {
                    mailMessage.CC.Add(string.Join(",", model.CC));
                }
                mailMessage.From = new MailAddress(model.FromAddress);
                mailMessage.Subject = model.Subject;

                // HeaderName and HeaderValue may be null, as in the report emails. In that case
                // only the logo placeholder is replaced.
                string mailBody = this.createEmailBody(model.HeaderName, model.HeaderValue, templatefilename);
                mailMessage.IsBodyHtml = true;
                AlternateView htmlBody = AlternateView.CreateAlternateViewFromString(mailBody, null, System.Net.Mime.MediaTypeNames.Text.Html);

                //Create Link Resources to be added later in Alternative views 
                LinkedResource logo = new LinkedResource(ConfigurationManager.AppSettings["Logo"].ToString());
                logo.ContentId = "myLogo";

                htmlBody.LinkedResources.Add(logo);

                // Finds the value whose header is "QrCode", if any. When HeaderName is null, the
                // index is forced to -1 and no QR image is added.
                int qrValueIndex = model.HeaderName != null ? Array.FindIndex(model.HeaderName, row => row == "QrCode") : -1;
                if (qrValueIndex >= 0)
                {
                    // Only the text after the last comma is decoded. For
                    // "data:image/png;base64,AAAA" that is "AAAA". A bare Base64 string with no
                    // comma is decoded whole.
                    string[] arrVal = model.HeaderValue[qrValueIndex].Split(',');
                    LinkedResource eqr = new LinkedResource(new MemoryStream(Convert.FromBase64String(arrVal[arrVal.Length - 1])));
                    eqr.ContentId = "qrCode";
                    htmlBody.LinkedResources.Add(eqr);
                }
                //add the views
                mailMessage.AlternateViews.Add(htmlBody);
                // Each path is opened as a file attachment, so a missing file throws here and ends
                // up in the catch below.
                if (model.Attachments != null && model.Attachments.Length > 0)
                {
                    foreach (string filePath in model.Attachments)
                    {
                        Attachment attachment = new Attachment(filePath);
                        mailMessage.Attachments.Add(attachment);
                    }
                }
                //adding smtp client
                // Sent through MailKit: Mono's System.Net.Mail writes a malformed multipart when a
                // message has both an HTML view with linked resources and attachments.
                using (MailKit.Net.Smtp.SmtpClient smtpClient = new MailKit.Net.Smtp.SmtpClient())
                {

                    // MailKit's Timeout is in milliseconds, so 10000 gives ten seconds.
                    smtpClient.Timeout = 10000; //10 Second Timeout 
                    // SecureSocketOptions.None connects without TLS on the configured host and
                    // port. The port setting must parse as an integer, or Convert.ToInt32 throws.
                    smtpClient.Connect(ConfigurationManager.AppSettings["SMTPServer"].ToString(), Convert.ToInt32(ConfigurationManager.AppSettings["SMTPPort"].ToString()), MailKit.Security.SecureSocketOptions.None);
                                                //// add credential to smtp server
                    NetworkCredential networkCredential = new System.Net.NetworkCredential(ConfigurationManager.AppSettings["SMTPUserId"].ToString(), ConfigurationManager.AppSettings["SMTPPassword"].ToString());
                    // Credentials are sent only when the server advertises AUTH after connecting.
                    // Otherwise the message goes out unauthenticated.
                    if (smtpClient.Capabilities.HasFlag(MailKit.Net.Smtp.SmtpCapabilities.Authentication))
                    {
                        smtpClient.Authenticate(networkCredential);
                    }

                    //SMTP sending email
                    smtpClient.Send(MimeKit.MimeMessage.CreateFromMailMessage(mailMessage));
                    smtpClient.Disconnect(true);
                }
                // Releases the attached files, which the message holds open.
                mailMessage.Attachments.Dispose();

            }

            catch (Exception ex)
            {
                // Errors are written to the console and not rethrown, so callers' catch blocks
                // never see failures from building or sending the message.
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Creates the email body.
        /// </summary>
        /// <param name="headerName">Name of the header.</param>
        /// <param name="headerValue">The header value.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        private string createEmailBody(string[] headerName, string[] headerValue, string filePath)
        {
            try
            {
                string completeBody = string.Empty;
                // The template name is resolved against the EmailTemplatePath setting, so the
                // callers pass only file names.
                filePath = Path.Combine(ConfigurationManager.AppSettings["EmailTemplatePath"].ToString(), filePath).ToString();

                using (StreamReader sr = new StreamReader(filePath))
                {
                    completeBody = sr.ReadToEnd();
                }
                int i = 0;
                // Placeholder names and values are paired by the counter i. If HeaderValue is
                // shorter than HeaderName, indexing throws.
                if (headerName != null && headerValue != null)
                {
                    foreach (var item in headerName)
                    {
                        // Each "{{Name}}" token is replaced with the HTML-encoded value, so a
                        // value of "a<b" appears as "a&lt;b" and cannot inject markup. Every
                        // occurrence of the token is replaced.
                        completeBody = completeBody.Replace("{{" + item + "}}", WebUtility.HtmlEncode(headerValue[i]));
                        i++;
                    }
                }
                //Logo is also dynamic in Template.
                completeBody = completeBody.Replace("{{myLogo}}", ConfigurationManager.AppSettings["Logo"].ToString());
                return completeBody;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
