/*
 * Declares only a settable monthly aging report property; unlike the other batch contracts here,
 * it has no generate or send method.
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
    public interface ISendMonthlyARandCustomerAgingReport
    {
        IMonthlyAgingReport MonthlyAgingReport { get; set; }

    }   
}
