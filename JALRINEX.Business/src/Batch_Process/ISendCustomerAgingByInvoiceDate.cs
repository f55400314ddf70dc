/*
 * Declares a report job over invoice-date aging with a settable report service and repository, a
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
    public interface ISendCustomerAgingByInvoiceDate
    {
      ICustomerAgingInvoiceDateReport CustomerAgingInvoiceDateReport { get; set; }     
      IInvoiceDateAgingRepository Repository { get; set; }
 

      void GenerateCustomerAgingInvoiceDateReport();
        void sendReportToEmails(string filepath);
    }
}
