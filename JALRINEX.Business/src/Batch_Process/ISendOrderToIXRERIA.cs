/*
 * Declares one parameterless, void operation that builds an order file and uploads it, leaving the
 * format, the destination and error handling to the implementation.
 */
using System.Data.SqlClient;
using System.Net.Mail;
using JALRINEX.Common;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;
using JALRINEX.Models;
using AutoMapper;
using System.ServiceProcess;
using System.Web;
using System.Transactions;
using WinSCP;


namespace JALRINEX.Business.Batch_Process
{
    public interface ISendOrderToIXRERIA
    {
        void GenerateAndUploadOrderFile();
    }
}
