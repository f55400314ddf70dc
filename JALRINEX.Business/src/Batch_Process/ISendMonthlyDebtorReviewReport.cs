/*
 * Declares a monthly debtor review job with a settable report service but no repository property,
 * plus generate and send steps, the second of which takes one file path.
 */
using System.Net.Mail;
using JALRINEX.Common;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;
using JALRINEX.Models;
using AutoMapper;
using System.ServiceProcess;
using System.Web;

namespace JALRINEX.Business.Batch_Process
{
    public interface ISendMonthlyDebtorReviewReport
    {
        IMonthlyDebtorReviewReport MonthlyDebtorReviewReport { get; set; }
      

        void GenerateMonthlyDebtorReviewReport();
        void sendReportToEmails(string filepath);
    }
}
