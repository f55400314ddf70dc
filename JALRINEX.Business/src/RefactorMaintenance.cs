using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Configuration;
using WinSCP;
using CsvHelper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Models.Resources;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Net.Sockets;
using ServiceStack.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using AutoMapper;

namespace JALRINEX.Business
{
    /// <summary>
    /// Handles credit line change batches and the IXRERIA credit line change export. The file locations
    /// come from app settings.
    /// </summary>
    public class RefactorMaintenance : IRefactorMaintenance
    {
        public IRefactorMaintenanceTypeRepository Repository { get; set; }
        public IBatchProcessRepository BatchRepository { get; set; }
        public RefactorMaintenance(IRefactorMaintenanceTypeRepository repository, IBatchProcessRepository batchRepository)
        {
            Repository = repository;
            BatchRepository = batchRepository;
        }

        public IEnumerable<BaseLookup> GetLookupForRefactorMaintenanceType(int userId)
        {
            return Repository.GetLookup(userId);
        }
        public IEnumerable<BatchProcessModel> GetCreditLineChangeStatus()
        {
            return BatchRepository.GetCreditLineChangeStatus();
        }

        public IEnumerable<IXRERIACreditLineChangesModel> GetIXRERIACreditLineChanges(IXRERIACreditLineChangesModel model)
        {
            return BatchRepository.GetIXRERIACreditLineChanges(model);
        }

        public ReportExportModel ExportIXRERIACreditLineChanges(IXRERIACreditLineChangesModel creditLinemodel)
        {
            try
            {
                // A null report type exports as Excel. Any other value is passed through
                // unchanged.
                var reportType = creditLinemodel.ReportType == null ? "Excel" : creditLinemodel.ReportType;
                List<ReportParametersModel> reportParamCollection = new List<ReportParametersModel>();
                reportParamCollection.Add(new ReportParametersModel
                {
                });

                // The page is 15in by 8.5in with 0.25in margins, which leaves a 14.5in by 8in
                // printable area.
                return new ReportExportModel
                    {
                        FileName = "IXRERIA Credit Line Changes",
                        ReportType = reportType,
                        DataSetName = "dsIXRERIACreditLineChanges",
                        ReportData = BatchRepository.GetIXRERIACreditLineChanges(creditLinemodel),
                        ReportName = "rptIXRERIACreditLineChanges.rdlc",
                        //This is required to export report as landscape
                        DeviceInfo = "<DeviceInfo>" +
                        "  <OutputFormat></OutputFormat>" +
                        "  <PageWidth>15in</PageWidth>" +
                        "  <PageHeight>8.5in</PageHeight>" +
                        "  <MarginTop>0.25in</MarginTop>" +
                        "  <MarginLeft>0.25in</MarginLeft>" +
                        "  <MarginRight>0.25in</MarginRight>" +
                        "  <MarginBottom>0.25in</MarginBottom>" +
                        "</DeviceInfo>",
                    };
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// These are read once, when the type is first used, so a changed setting takes effect only
        /// after the application restarts. Each path is joined directly to a file name, so every
        /// directory setting must end with a separator.
        /// </summary>
        static string ftpPath = ConfigurationManager.AppSettings["FTPPathIn"];
        static string localPath = ConfigurationManager.AppSettings["LocalPath"];
        static string sftpOutboxPath = ConfigurationManager.AppSettings["SFTPOutboxDirectory"];
        static string inboxLogPath = ConfigurationManager.AppSettings["InboxLog"];

        public ResponseModel CopyFileFromFTP(BatchProcessModel batchprocess)
        {
            FileProcessModel fileprocess = new FileProcessModel();

            string fileName = System.Configuration.ConfigurationManager.AppSettings["FileName"];

            // A batch is saved whatever the copy returns. If the copy reports an error,
            // SaveBatchDetail records the batch as already finished.
            fileprocess = FileProcessor.CopyFileFromFTP(ftpPath, localPath, fileName);
            int id = 0;
            // StartedBy must have a value, or .Value throws InvalidOperationException.
            id = SaveBatchDetail(fileprocess, batchprocess.StartedBy.Value);
            return new ResponseModel { Id = id, Message = JALRINEXResources.CreditLineChangeProcessStarted, Status = (int)ResponseStatus.Success };
        }

        
            /// <summary>
        ///  Downloads the Credit Line Change file transmitted by a client from the configured sFTP outbox
        ///  and starts the credit line change batch when the file was downloaded.
        ///  Uses configuration settings for sFTP credentials and location of files for client
        /// </summary>
        /// <param name="batchprocess"></param>
        /// <returns></returns>
            public ResponseModel CopyFileFromSFTP(BatchProcessModel batchprocess)
            {
                FileProcessorWinSCP.WriteToFile("Credit Line Change  Service Started", inboxLogPath);

                string fileName = System.Configuration.ConfigurationManager.AppSettings["FileName"];

                // The last four characters of FileName are dropped and a timestamp is appended, so
                // "CLC.txt" becomes "CLC-MMddyyyy-hhmmss.txt". FileName must be at least four
                // characters long, or Substring throws. The hh pattern is the 12-hour clock, and
                // no AM/PM marker is added.
                string uploadName = fileName.Substring(0, fileName.Length - 4) + "-" + System.DateTime.Now.ToString("MMddyyyy-hhmmss") + ".txt";
                string remotePathFilename = sftpOutboxPath + fileName;
                string localPathFilename = localPath + uploadName;  // ensure slash is included with directory name

                // download the file from the sFTP outbox folder to our JALRINEX local storage for input
                FileProcessorWinSCP.DownloadFile(remotePathFilename, localPathFilename, inboxLogPath);

                FileProcessModel clientFileProcess = new FileProcessModel();
                clientFileProcess.FileName = uploadName;
                clientFileProcess.ErrorMessage = "";

                int id = 0;
                ResponseModel response;

                // log detail and initate process
                if (File.Exists(localPathFilename))     // file from client exist, so initiate CreditLineProcess
                {
                    // The batch records the timestamped local name, not the remote one.
                    id = SaveBatchDetail(clientFileProcess, batchprocess.StartedBy.Value);
                    response = new ResponseModel { Id = id, Message = JALRINEXResources.CreditLineChangeProcessStarted, Status = (int)ResponseStatus.Success};
                }
                else
                {
                    FileProcessorWinSCP.WriteToFile("Credit Line Change ERROR File Not Downloaded", inboxLogPath);
                    // No batch is saved on this path, so Id stays 0.
                    response = new ResponseModel { Id = id, Message = JALRINEXResources.CreditLineChangeProcessError, Status = (int)ResponseStatus.Failure };
                }

                FileProcessorWinSCP.WriteToFile("Credit Line Change Service Stopped", inboxLogPath);
                return response;
            }
            /// <summary>
            /// Saves a credit line change batch and returns the repository's id. A non-empty
            /// ErrorMessage closes the batch at once with an end date and IsProcess set. A null
            /// ErrorMessage also counts as non-empty. The error text becomes the process message
            /// only when FileName is the empty string.
            /// </summary>
            public int SaveBatchDetail(FileProcessModel fileprocess, int startedBy)
        {
            BatchProcessModel batchProcess = new BatchProcessModel();

            batchProcess.BatchTypeId = Convert.ToInt32(GlobalEnums.BatchType.CreditLineChanges);

              batchProcess.StartedBy = startedBy;
            batchProcess.StartedDate = DateTime.Now;
            if (fileprocess.ErrorMessage != "")
            {
                batchProcess.EndDate = DateTime.Now;
                batchProcess.IsProcess = true;
            }
            batchProcess.FileName = fileprocess.FileName; 
            batchProcess.ProcessMessage = fileprocess.FileName == "" ? fileprocess.ErrorMessage : "CreditLine File Update Initiated ";
            var mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<BatchProcessModel, BatchProcess>();
            }).CreateMapper();
            var batchProcessModel = mapper.Map<BatchProcessModel, BatchProcess>(batchProcess, new BatchProcess());

            return BatchRepository.Save(batchProcessModel);
        }
        /// <summary>
        /// Daily Processing <CreditLinerProcess>
        /// Downloads the Credit Line Change file that a client transmits to the sFTP outbox folder
        /// and saves a credit line change batch, started by the automatic process, when the file exists.
        /// </summary>
        /// <returns></returns>
        public int CreditLineUpdateDaily()
        {
            BatchProcessModel batchprocess = new BatchProcessModel();
            // Batches from the daily run are attributed to the AutoProcess user type rather than
            // to a person.
            batchprocess.StartedBy = (int)GlobalEnums.UserType.AutoProcess;
            FileProcessorWinSCP.WriteToFile("Credit Line Change  Service Started", inboxLogPath);

            string fileName = System.Configuration.ConfigurationManager.AppSettings["FileName"];

            string uploadName = fileName.Substring(0, fileName.Length - 4) + "-" + System.DateTime.Now.ToString("MMddyyyy-hhmmss") + ".txt";
            string remotePathFilename = sftpOutboxPath + fileName;
            string localPathFilename = localPath + uploadName;  // ensure slash is included with directory name

            // download the file from the sFTP outbox folder to our JALRINEX local storage for input
            FileProcessorWinSCP.DownloadFile(remotePathFilename, localPathFilename, inboxLogPath);

            FileProcessModel clientFileProcess = new FileProcessModel();
            clientFileProcess.FileName = uploadName;
            clientFileProcess.ErrorMessage = "";

            int id = 0;

            // log detail and initate process
            if (File.Exists(localPathFilename))     // file from client exist, so initiate CreditLineProcess
            {
                id = SaveBatchDetail(clientFileProcess, batchprocess.StartedBy.Value);
            }
            else
            {
                FileProcessorWinSCP.WriteToFile("Credit Line Change ERROR File Not Downloaded", inboxLogPath);
            }

            FileProcessorWinSCP.WriteToFile("Credit Line Change Service Stopped", inboxLogPath);
            // Returns 0 when the file was not downloaded, which means no batch exists.
            return id;
        }
        
    }


}
