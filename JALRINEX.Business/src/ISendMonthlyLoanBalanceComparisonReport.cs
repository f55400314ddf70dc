/*
 * Declares a monthly balance review job with a settable report service and a generate and send
 * pair; the send method here is spelled SendReportToEmails, capitalised unlike in the other
 * contracts.
 */
using System.Net.Mail;
using JALRINEX.Common;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;
using JALRINEX.Models;
using AutoMapper;
using System.ServiceProcess;
using System.Web;

namespace JALRINEX.Business
{
    public interface ISendMonthlyLoanBalanceComparisonReport
    {
        IMonthlyLoanBalanceReviewReport monthlyLoanBalanceReviewReport { get; set; }

        void GenerateMonthlyBalanceReviewReport();
        void SendReportToEmails(string filepath);
    }   
   
}
