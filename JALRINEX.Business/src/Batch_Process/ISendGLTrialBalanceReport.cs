/*
 * Pairs a GL trial balance report service and its repository as settable properties with two void
 * steps: a parameterless generate step, and a send step that takes one file path.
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
    public interface ISendGLTrialBalanceReport
    {
         IGLTrialBalanceReport GLTrialBalanceReport { get; set; }
         IGLTrialBalanceReportRepository GLTrialBalanceReportRepository { get; set; }
        void GenerateGLTrialBalanceReport();
        void sendReportToEmails(string filepath);
    }
}
