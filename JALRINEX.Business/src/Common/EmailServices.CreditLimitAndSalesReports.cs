/*
 * Sends notification emails, one per item of a dynamic list: credit-limit notices that carry named
 * header values, and daily or monthly sales reports that carry attachments. Each method builds an
 * EmailModel from the item's members and passes it to SendEmail with the name of an HTML template.
 * Items are read through dynamic binding, so a missing or mistyped member fails only at run time,
 * when that item is reached.
 */
using JALRINEX.Models;
using JALRINEX.Repository.Provider;
using JALRINEX.Repository.IRepository;
using System;
using JALRINEX.Repository;
using JALRINEX.Common;
using AutoMapper;
using System.Web;
using static JALRINEX.Common.CommonConstants;
using JALRINEX.Business;
using System.Net.Mail;

namespace JALRINEX.Business.Common
{
    public partial class EmailServices
    {

        /// <summary>
        /// modelList must be enumerable. Each item needs Email, CustomerName, CompanyName,
        /// ClientName and ModifiedOn members.
        /// </summary>
        public void SendCreditLimitApprovalEmail(dynamic modelList)
        {
            foreach (dynamic item in modelList)
            {

                EmailModel emailModel = new EmailModel();
                emailModel.FromAddress = "info@credit-notify.example";
                // The single Email value is wrapped in a one-element array here, unlike the report
                // methods below.
                emailModel.ToAddress = new string[] { item.Email };
                emailModel.Subject = "Credit Email Notification - " + item.CustomerName + " - " + item.CompanyName;
                emailModel.HeaderName = new string[] { "CustomerName",
                    "CompanyName",
                    "ClientName",
                    "ModifiedOn" };

                // Each value lines up by index with HeaderName. ModifiedOn is formatted as
                // two-digit month, two-digit day and four-digit year.
                emailModel.HeaderValue = new string[] { 
                        (string)item.CustomerName,
                        (string)item.CompanyName,
                        (string)item.ClientName,
                        string.Format("{0:MM/dd/yyyy}", item.ModifiedOn)};

                this.SendEmail(emailModel, "CreditEmail.html");
            }
        }

        public void SendDailySalesReportEmail(dynamic modelList)
        {
            try
            {
                // An exception from any item ends the loop, so later items are not sent.
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel();
                    emailModel.FromAddress = "info@credit-notify.example";
                    // item.Email is assigned straight to ToAddress, a string array, so it must
                    // already hold one.
                    emailModel.ToAddress = item.Email;
                    emailModel.Subject = "Daily Sales Report";
                    emailModel.Attachments = item.Attachments;
                    this.SendEmail(emailModel, "DailySalesReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SendMonthlySalesReportEmail(dynamic modelList)
        {
            try
            {
                foreach (dynamic item in modelList)
                {
                    EmailModel emailModel = new EmailModel();
                    emailModel.FromAddress = "info@credit-notify.example";
                    // As in the daily report, item.Email must already be a string array.
                    emailModel.ToAddress = item.Email;
                    emailModel.Subject = "Monthly Sales Report";
                    emailModel.Attachments = item.Attachments;
                    this.SendEmail(emailModel, "MonthlySalesReport.html");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
