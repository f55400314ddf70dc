/*
 * Pairs a daily sales report service and its repository as settable properties with two void
 * steps: a parameterless generate step, and a send step that takes a single file path.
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
    public interface ISendDailySalesReport
    {
        IDailySalesReport DailySalesReport { get; set; }
        IDailySalesReportRepository DailySalesReportRepository { get; set; }
        void GenerateDailySalesReport();
        void sendReportToEmails(string filepath);
    }
}
