/*
 * Builds the monthly loan balance comparison report through the review-report object, using a file
 * name and folder read from app settings. It then emails the file that call returns to a
 * comma-separated recipient list, also from settings. The constructor creates one comparison
 * repository and hands that same instance to the review-report object, so both work against it.
 * Errors from export or sending are rethrown to the caller.
 */
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace JALRINEX.Business.Batch_Process
{
    public class SendMonthlyLoanBalanceComparisonReport : ISendMonthlyLoanBalanceComparisonReport
    {
        public IMonthlyLoanBalanceReviewReport monthlyLoanBalanceReviewReport { get; set; }
        public IMonthlyLoanBalanceComparisonRepository monthlyLoanBalanceComparisonRepository { get; set; }

        public SendMonthlyLoanBalanceComparisonReport()
        {
            monthlyLoanBalanceComparisonRepository = new MonthlyLoanBalanceComparisonRepository();
            monthlyLoanBalanceReviewReport = new MonthlyLoanBalanceReviewReport(monthlyLoanBalanceComparisonRepository);
        }

        public void GenerateMonthlyBalanceReviewReport()
        {
            try
            {

                string reportFileName = ConfigurationManager.AppSettings["MonthlyLoanBalanceComparisonReportFileName"];
                string reportFilePath = ConfigurationManager.AppSettings["MonthlyLoanBalanceComparisonReportPath"];
                // The export returns the path of the file it wrote, and that returned path, not
                // the configured folder, is what gets attached.
                string recreatedoriginalpath = monthlyLoanBalanceReviewReport.ExportMonthlyLoanBalanceReviewReport(reportFileName, reportFilePath);
                SendReportToEmails(recreatedoriginalpath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SendReportToEmails(string filepath)
        {
            // The setting is split on commas without trimming, so any space after a comma stays in
            // the next address; if the setting is missing, Split is called on null and throws a
            // NullReferenceException.
            string[] sendemails = ConfigurationManager.AppSettings["MonthlyLoanBalanceComparisonReportEmails"].Split(',');
            List<string> finalattachments = new List<string>();
            if (sendemails != null && sendemails.Length != 0 && filepath != null)
            {
                finalattachments.Add(filepath);
                dynamic emailmodel = new System.Dynamic.ExpandoObject();
                List<dynamic> emails = new List<dynamic>();
                emailmodel.Email = sendemails;
                emailmodel.Attachments = finalattachments.ToArray();
                // One message model carries every recipient and the single attachment, and it is
                // sent as a one-item list.
                emails.Add(emailmodel);
                JALRINEX.Business.Common.EmailServices et = new Common.EmailServices();
                et.SendLoanBalanceComparisonReportEmail(emails);
            }
        }
    }
}
