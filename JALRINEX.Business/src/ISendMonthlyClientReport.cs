/*
 * Declares a monthly client report job: a generate step, a save step that stores a
 * ReportExportModel under a file name and returns a string, and a send step that takes an array of
 * file paths.
 */
using System.Net.Mail;
using System.Web;
using JALRINEX.Common;
using JALRINEX.Common.LogManager;
using JALRINEX.Models;
using AutoMapper;
using JALRINEX.Repository;


namespace JALRINEX.Business
{
    public interface ISendMonthlyClientReport
    {

        void GenerateClientMonthlyReport();
        string SaveMonthlyClientReportFileAsExcel(ReportExportModel rprt, string fileName);
        void sendClientMonthlyReportToClients(string[] filepath);
    }
}
