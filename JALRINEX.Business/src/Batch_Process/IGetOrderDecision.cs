/*
 * Declares one batch operation that takes no input and returns nothing, leaving any download
 * source and update target to the implementation.
 */
using System.Data.OleDb;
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

namespace JALRINEX.Business.Batch_Process
{
    public interface IGetOrderDecision
    {
        void DownloadAndUpdateOrderDecision();
    }
}
