/*
 * Emails scheduled reports and a password expiry reminder through the class's shared SendEmail
 * helper. Each report method walks a runtime-typed list and builds one message per item, with a
 * fixed sender, its own subject, and that item's address and attachments. It then passes the
 * message to SendEmail with the HTML template that matches the report. The reminder builds a
 * single message for one user and fills template header values in place of attachments. Every
 * method rethrows whatever it catches, so one failing item stops the items after it, while earlier
 * items have already been handed to SendEmail.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;

namespace JALRINEX.Business.Common
{
    public partial class EmailServices
    {
        public void SendMonthlyARAgingReportEmail(dynamic modelList)
        {
            try
            {
                // Each element is read through dynamic binding, so a missing Email or Attachments
                // member fails only at run time. An empty list sends nothing.
                foreach (var item in modelList)
                {
                    var EmailModal = new EmailModel();
                    EmailModal.FromAddress = "info@reports.example";
                    // Email must convert to the type of ToAddress, which the reminder below fills
                    // with an array, so each item may carry several recipients.
                    EmailModal.ToAddress = item.Email;
                    EmailModal.Subject = "Monthly Aging Reports";
                    EmailModal.Attachments = item.Attachments;
                    // The template name goes with the subject above, and each report passes its
                    // own pair.
                    SendEmail(EmailModal, "MonthlyAgingReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SendWeeklyCreditLineDataReportEmail(dynamic modelList)
        {
            try
            {
                // Same per-item pattern as the aging report, with the credit line subject and
                // template.
                foreach (var item in modelList)
                {
                    var EmailModal = new EmailModel();
                    EmailModal.FromAddress = "info@reports.example";
                    EmailModal.ToAddress = item.Email;
                    EmailModal.Subject = "Weekly CreditLine Data Report";
                    EmailModal.Attachments = item.Attachments;
                    SendEmail(EmailModal, "WeeklyCreditLineDataReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SendMonthlyDebtorReviewReportEmail(dynamic modelList)
        {
            try
            {
                // Same per-item pattern, paired with the debtor review template.
                foreach (var item in modelList)
                {
                    var EmailModal = new EmailModel();
                    EmailModal.FromAddress = "info@reports.example";
                    EmailModal.ToAddress = item.Email;
                    EmailModal.Subject = "Monthly Debtor Review Report";
                    EmailModal.Attachments = item.Attachments;
                    SendEmail(EmailModal, "MonthlyDebtorReviewReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SendLoanBalanceComparisonReportEmail(dynamic modelList)
        {
            try
            {
                // Same per-item pattern, paired with the loan balance comparison template.
                foreach (var item in modelList)
                {
                    var EmailModal = new EmailModel();
                    EmailModal.FromAddress = "info@reports.example";
                    EmailModal.ToAddress = item.Email;
                    EmailModal.Subject = "Monthly Loan Balance Comparison Report";
                    EmailModal.Attachments = item.Attachments;
                    SendEmail(EmailModal, "MonthlyLoanBalanceComparisonReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SendPasswordReminderMail(UserLiteModel user)
        {
            try
            {
                var EmailModal = new EmailModel();
                EmailModal.FromAddress = "info@reports.example";
                // The reminder has one recipient, so the user's address is wrapped in a
                // one-element array.
                EmailModal.ToAddress = new[] { user.Email };
                EmailModal.Subject = "Password Expiration Reminder";
                // HeaderName and HeaderValue are parallel arrays matched by position, so
                // reordering one without the other swaps the template values.
                EmailModal.HeaderName = new[] { "UserName", "ExpiryDate" };
                // The expiry date shown is the last login update date plus 180 days. With no
                // stored date, the literal text NULL is sent. In this format string, the slash is
                // replaced by the current culture's date separator.
                EmailModal.HeaderValue = new[] { user.Name, user.LastLoginUpdateDate == null ? "NULL" : user.LastLoginUpdateDate.Value.AddDays(180).ToString("MM/dd/yyyy") };
                SendEmail(EmailModal, "PasswordExpirationReminder.html");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SendMonthlyVerificationReportEmail(dynamic modelList)
        {
            try
            {
                // Same per-item pattern, paired with the monthly verification template.
                foreach (var item in modelList)
                {
                    var EmailModal = new EmailModel();
                    EmailModal.FromAddress = "info@reports.example";
                    EmailModal.ToAddress = item.Email;
                    EmailModal.Subject = "Monthly Verification Reports ";
                    EmailModal.Attachments = item.Attachments;
                    SendEmail(EmailModal, "MonthlyVerificationReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SendDailyVerifiedReportEmail(dynamic modelList)
        {
            try
            {
                // Same per-item pattern, paired with the daily verified template.
                foreach (var item in modelList)
                {
                    var EmailModal = new EmailModel();
                    EmailModal.FromAddress = "info@reports.example";
                    EmailModal.ToAddress = item.Email;
                    EmailModal.Subject = "Daily Verified Report ";
                    EmailModal.Attachments = item.Attachments;
                    SendEmail(EmailModal, "DailyVerifiedReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
