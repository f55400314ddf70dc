/*
 * Declares maintenance operations: a type lookup per user id, credit line change status, a list
 * and an export of credit line changes from one model, file copies over FTP and SFTP driven by a
 * BatchProcessModel that each return a ResponseModel, and a daily credit line update that returns
 * an int.
 */
using System.Collections.Generic;
using System.Transactions;
using JALRINEX.Models;
using AutoMapper;
using JALRINEX.Repository;
using JALRINEX.Common;
using JALRINEX.Common.LogManager;
using ServiceStack.Text;
using WinSCP;

namespace JALRINEX.Business
{
    public interface IRefactorMaintenance
    {
        IEnumerable<BaseLookup> GetLookupForRefactorMaintenanceType(int userId);
        IEnumerable<BatchProcessModel> GetCreditLineChangeStatus();
        ReportExportModel ExportIXRERIACreditLineChanges(IXRERIACreditLineChangesModel model);
        IEnumerable<IXRERIACreditLineChangesModel> GetIXRERIACreditLineChanges(IXRERIACreditLineChangesModel model);

        ResponseModel CopyFileFromFTP(BatchProcessModel batchprocess);
        ResponseModel CopyFileFromSFTP(BatchProcessModel batchprocess);
        int CreditLineUpdateDaily();
    }
}
