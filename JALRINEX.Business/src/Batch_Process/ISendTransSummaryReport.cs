/*
 * Declares a transaction summary job with a settable report service and repository. It has a
 * generate step, a save step that turns a ReportExportModel and a file name into a string, and a
 * send step that takes one path string.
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
    public interface ISendTransSummaryReport
    {
        ITransactionReport TranReport { get; set; }
        ITransactionReportRepository TranReportRepository { get; set; }
        void GenerateTransactionSummaryReport();
        string SaveReportFileAsExcel(ReportExportModel rprt, string fileName);
        void sendReportToEmails(string filepath);
    }
}
