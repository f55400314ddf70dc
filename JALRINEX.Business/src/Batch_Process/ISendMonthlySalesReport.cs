/*
 * Pairs a monthly sales report service and its repository as settable properties with two void
 * steps: a parameterless generate step, and a send step that takes one file path.
 */
using JALRINEX.Common;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;
using JALRINEX.Models;
using System.Net.Mail;
using AutoMapper;
using System.ServiceProcess;
using System.Web;



namespace JALRINEX.Business.Batch_Process
{
    public interface ISendMonthlySalesReport
    {
        IMonthlySalesReport MonthlySalesReport { get; set; }
        IMonthlySalesReportRepository MonthlySalesReportRepository { get; set; }
        void GenerateMonthlySalesReport();
        void sendReportToEmails(string filepath);
    }
}
