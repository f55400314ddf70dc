/*
 * Pairs a weekly credit line data report service and its repository as settable properties with a
 * parameterless generate step and a send step that takes a single file path string.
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
    public interface ISendWeeklyCreditLineDataReport
    {
  
        IWeeklyCreditLineDataReport WeeklyCreditLineDataReport { get; set; }
        IWeeklyCreditLineDataReportRepository WeeklyCreditLineDataReportRepository { get; set; }

        void GenerateWeeklyCreditLineDataReport();
        void sendReportToEmails(string filepath);
    }
}
