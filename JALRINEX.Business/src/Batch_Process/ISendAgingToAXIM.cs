/*
 * Declares a batch contract with two settable repositories and one parameterless void entry point,
 * so a caller can assign the repositories from outside before starting the run.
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
    public interface ISendAgingToAXIM
    {
        IMasterCustomerListDetailRepository Repository { get; set; }
        IIxreriaAximReportRespository ReportRepository { get; set; }

        void generateAXIMAgingAndSendFile();
    }
}
