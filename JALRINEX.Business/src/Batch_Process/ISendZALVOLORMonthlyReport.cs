/*
 * Declares a monthly report job with a settable IRBCMonthlyReport service and its repository, plus
 * a parameterless generate step and a send step that takes one path.
 */
using System.Net.Mail;
using JALRINEX.Common;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;
using JALRINEX.Models;
using AutoMapper;

namespace JALRINEX.Business.Batch_Process
{
    public interface ISendZALVOLORMonthlyReport
    {
        IRBCMonthlyReport ZALVOLORMonthlyReport { get; set; }

        IRBCMonthlyReportRepository ZALVOLORMonthlyReportRepository { get; set; }
        void GenerateZALVOLORMonthlyReport();
        void sendReportToEmails(string filepath);
    }
}
