/*
 * Declares a report job with a settable IRBCReport service and IRBCReportRepository, plus a
 * parameterless generate step and a send step that takes one file path.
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
    public interface ISendZALVOLORReport
    {
        IRBCReport ZALVOLORReport { get; set; }
        IRBCReportRepository ZALVOLORReportRepository { get; set; }

        void GenerateZALVOLORReport();
        void sendReportToEmails(string filepath);
    }
}
