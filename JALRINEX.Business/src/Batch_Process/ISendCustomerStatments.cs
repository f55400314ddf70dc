/*
 * Declares a statement batch contract with three settable dependencies, one statement service and
 * two repositories, plus a single void entry point that takes no arguments.
 */
using System.Net.Mail;
using System.Web;
using JALRINEX.Common;
using JALRINEX.Common.LogManager;
using JALRINEX.Models;
using AutoMapper;
using JALRINEX.Repository;

namespace JALRINEX.Business.Batch_Process
{
    public interface ISendCustomerStatments
    {
        ICustomerStatement CustomerStatement { get; set; }

        ICustomerStatementRepository Repository { get; set; }

        ICustomerDetailRepository CustRepository { get; set; }

        void generateCustomerStatementandSendFile();

    }
}
