/*
 * Declares a summary aging export built around a StreamWriter shared between helpers. One helper
 * writes record rows from a list of IXRERIASummaryBalanceAgingModel, another writes a per-client
 * subtotal from a count and a type number string, and a third writes a closing total from a count.
 * A single parameterless method drives the run, and each helper receives the writer from its
 * caller instead of creating one.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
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
    public interface ISendSummaryAgingToIXRERIA
    {
        void AddClientSubTotalSummary(StreamWriter writer, int count, string refactorTypeNo);
        void AddTransactionTotalSummary(StreamWriter writer, int count);
        void generateAgingRecordsRowData(StreamWriter writer, List<IXRERIASummaryBalanceAgingModel> rec);
        void generateIXRERIAAgingAndSendFile();

    }
}
