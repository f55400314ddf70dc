/*
 * Builds one templated email per element of a dynamic collection and passes each to SendEmail with
 * a template file name. HeaderName and HeaderValue are parallel arrays matched by position, so
 * their order must stay aligned.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
namespace JALRINEX.Business.Common
{
    public partial class EmailServices
    {
        public void SendFundingApprovalEmail(dynamic modelList)
        {
            // Members of each item are bound at run time, so an item lacking Email, Name, Amount,
            // ContactName or FeeType throws a RuntimeBinderException.
            foreach (var item in modelList)
            {
                EmailModel em = new EmailModel()
                {
                    FromAddress = "info@company.example",
                    ToAddress = new string[] { item.Email },
                    Subject = "Funding Notification - " + item.Name + " - " + string.Format("{0:C2}", item.Amount),
                    HeaderName = new string[] { "ClientName", "FundingAmount", "FeeType" },
                    HeaderValue = new string[] { item.ContactName, string.Format("{0:C2}", item.Amount), item.FeeType }
                };

                SendEmail(em, "ClientFunding.html");
            }
        }

        public void SendAXIMAgingEmail(dynamic modelList)
        {
            try
            {
                foreach (var item in modelList)
                {
                    EmailModel em = new EmailModel()
                    {
                        FromAddress = "info@company.example",
                        ToAddress = item.Email,
                        Subject = "AXIM Aging Report Notification ",
                        HeaderName = new string[] { "RecipientsName", "CreatedDate" },
                        HeaderValue = new string[] { item.RecipientsName ?? "", item.CreatedDate ?? "" },
                        Attachments = item.Attachments
                    };
                    SendEmail(em, "AXIMAging.html");
                }

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
    }
}
