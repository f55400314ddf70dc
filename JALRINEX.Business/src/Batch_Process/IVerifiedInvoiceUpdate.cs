/*
 * Declares one parameterless, void operation for updating invoice status.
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
    public interface IVerifiedInvoiceUpdate
    {
        void UpdateInvoiceStatus();
    }
}
