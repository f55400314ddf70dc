/*
 * Describes a client report batch job made of settable report services and repositories, a
 * generator, a method that saves a ReportExportModel under a file name and returns a string, and a
 * sender that takes an array of file paths. Because the save method returns a string and the
 * sender takes a string array, saved results can be collected and passed on together, though the
 * contract fixes no call order.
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
    public interface ISendClientReports
    {

        IERS_C01Report C01Business { get; set; }
        IERS_T01Report T01Business { get; set; }
        ITransactionReport TranReport { get; set; }
        /// <summary>
        /// ERST and ERSC have the same types as T01Business and C01Business, and nothing here
        /// requires them to be separate instances.
        /// </summary>
        IERS_T01Report ERST { get; set; }
        IERS_C01Report ERSC { get; set; }       
        ICustomerAging CustomerAgingBusiness { get; set; }

        IERS_C01ReportRepository CRepository { get; set; }
        IERS_T01ReportRepository TRepository { get; set; }
        ITransactionReportRepository TranReportRepository { get; set; }
        ICustomerAgingRepository CustomerAgingRepository { get; set; }

        void GenerateClientReport();
        string SaveClientReportFileAsExcel(ReportExportModel rprt, string fileName);
        void sendClientReportToClients(string[] filepath);
    }
}
