/*
 * Declares a debtor report job with generate and send steps. Its report property is typed
 * IRBCDebtorReport and its repository IRBCReportRepository, the same repository type that
 * ISendZALVOLORReport uses.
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
    public interface ISendZALVOLORDebtorReport
    {
        IRBCDebtorReport ZALVOLORDebtorReport { get; set; }
        IRBCReportRepository ZALVOLORDebtorReportRepository { get; set; }

        void GenerateZALVOLORDebtorReport();
        void sendReportToEmails(string filepath);


    }
}
