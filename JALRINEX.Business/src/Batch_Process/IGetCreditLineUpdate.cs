/*
 * Declares a single batch operation for credit line changes that takes no input and returns
 * nothing, so callers see its outcome only through side effects or exceptions.
 */
using System.Net.Mail;
using JALRINEX.Common;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;
using JALRINEX.Models;
using WinSCP;
using AutoMapper;
using System.ServiceProcess;
using System.Web;
using System.Transactions;
using JALRINEX.Common.LogManager;
using System.Data.SqlClient;

namespace JALRINEX.Business.Batch_Process
{
    public interface IGetCreditLineUpdate
    {
        void UpdateCreditLineChanges();
    }
}
