/*
 * Downloads credit decision text files from an SFTP outbox and parses each fixed-width file into
 * decision records plus batch totals. It saves them through CreditDecisionBusiness inside a unit
 * of work for each file, then moves each processed file to an archive folder.
 * DownloadAndUpdateOrderDecision opens one WinSCP session only to list the matching files and
 * closes it again. It then downloads and handles each file on its own, so a failure in one file
 * does not stop the others. ReadAndUpdateDataFromFile saves a batch row even when a download
 * failed, with the error text in place of a file name. Connection details, folders and the file
 * name filter come from app settings held in static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Data.Entity;
using WinSCP;

namespace JALRINEX.Business.Batch_Process
{
    public class GetOrderDecision : IGetOrderDecision
    {
        private static string ftpPath = ConfigurationManager.AppSettings["FTPPathIn"];
        private static string localPath = ConfigurationManager.AppSettings["LocalPath"];

        /// <summary>
        /// Log target for every message written by this class.
        /// </summary>
        public static string errorPath = ConfigurationManager.AppSettings["CDErrorPath"];
        private static string sftpOutboxPath = ConfigurationManager.AppSettings["SFTPOutboxDirectory"];

        private static string hostName = ConfigurationManager.AppSettings["HostName"];
        private static string sshHostKeyFingerprint = ConfigurationManager.AppSettings["SshHostKeyFingerprint"];
        private static string userName = ConfigurationManager.AppSettings["UserName"];
        private static string password = ConfigurationManager.AppSettings["Password"];
        /// <summary>
        /// Remote file names are filtered on this text, compared without regard to case.
        /// </summary>
        private static string cdfileName = ConfigurationManager.AppSettings["CDFileName"];

        public ICreditDecision orderDecision { get; set; }
        public ICreditDecisionRepository Repository { get; set; }

        /// <summary>
        /// The repository instance created here is the one handed to the business object.
        /// </summary>
        public GetOrderDecision()
        {
            this.Repository = new CreditDecisionRepository();
            orderDecision = new CreditDecisionBusiness(this.Repository);
        }

        public void DownloadAndUpdateOrderDecision()
        {
            try
            {
                List<RemoteFileInfo> files = new List<RemoteFileInfo>();

                using (Session session = new Session())
                {
                    SessionOptions sessionOptions = new SessionOptions
                    {
                        Protocol = Protocol.Sftp,
                        HostName = hostName,
                        UserName = userName,
                        Password = password,
                        SshHostKeyFingerprint = sshHostKeyFingerprint
                    };

                    session.Open(sessionOptions);

                    // Lists only .txt files directly inside the outbox folder;
                    // EnumerationOptions.None means subfolders are not searched. The folder
                    // setting is made absolute by prefixing "/".
                    files = session.EnumerateRemoteFiles("/" + sftpOutboxPath, "*.txt", EnumerationOptions.None).ToList();

                    // Keeps names that contain the CDFileName setting in any case; for example,
                    // the setting "Decision" matches "credit_decision_01.txt".
                    files = files.Where(x => x.Name.ToLower().Contains(cdfileName.ToLower())).ToList();

                }

                // This is logged after the listing, so a connection or listing failure goes
                // straight to the outer catch and no start line is written.
                FileProcessor.WriteToFile("Credit Decision Process Service started {0}", errorPath);

                // One model is reused for every file; a file whose download or processing throws
                // is logged and skipped.
                FileProcessModel fileprocessModel = new FileProcessModel();

                foreach (RemoteFileInfo fileinfo in files)
                {
                    try
                    {
                        // Path.Combine adds a separator if LocalPath lacks one, but
                        // ReadAndUpdateDataFromFile joins LocalPath and the name by concatenation.
                        // LocalPath must therefore end with a separator for both to point at the
                        // same file.
                        var newPath = Path.Combine(localPath, fileinfo.Name);

                        FileProcessorWinSCP.DownloadFile("/" + sftpOutboxPath + "/" + fileinfo.Name, newPath, errorPath);

                        // A download counts as successful only if the file exists locally
                        // afterwards. Otherwise the file name is cleared and the error text is
                        // set, so the batch row records the failure.
                        if (File.Exists(newPath))
                        {
                            fileprocessModel.FileName = fileinfo.Name;
                            fileprocessModel.ErrorMessage = "";
                        }
                        else
                        {
                            fileprocessModel.FileName = "";
                            fileprocessModel.ErrorMessage = "Error Downloading File: " + fileinfo.Name;
                        }

                        // Each file gets its own unit of work and entity context, which are
                        // disposed after that file's save.
                        using (IUnitOfWork uow = new UnitOfWork(new JALRINEXEntities()))
                        {
                            ReadAndUpdateDataFromFile(fileprocessModel, uow);
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the message is logged here, and the loop goes on to the next file.
                        FileProcessor.WriteToFile("Error processing file " + fileinfo.Name + ": " + e.Message, errorPath);
                    }
                }

                FileProcessor.WriteToFile("Credit Decision Process Service stopped {0}", errorPath);

            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Credit Decision Process Service Error on: {0} " + ex.Message + ex.StackTrace, errorPath);
            }
        }


        /// <summary>
        /// Builds a batch model with type 1 and starter 1 and reads the file if one was downloaded.
        /// It then saves the batch and its records together and commits. If Save or SaveChanges
        /// throws, the file is not moved and stays in LocalPath.
        /// </summary>
        private void ReadAndUpdateDataFromFile(FileProcessModel fileprocess, IUnitOfWork uow)
        {
            string localPath = ConfigurationManager.AppSettings["LocalPath"];

            CreditDecisionModel model = new CreditDecisionModel();
            List<CreditDecisionRecordModel> lstCreditDecisionRecord = new List<CreditDecisionRecordModel>();

            BatchProcessModel batchmodel = new BatchProcessModel();

            FileProcessor.WriteToFile("Detailed Logging :", errorPath);
            FileProcessor.WriteToFile("File Local Path :" + localPath, errorPath);

            batchmodel.BatchTypeId = 1;
            batchmodel.FileName = fileprocess.FileName;
            batchmodel.StartedBy = 1;
            batchmodel.StartedDate = DateTime.Now;
            // An empty file name means the download failed, so the process message becomes that
            // error text.
            batchmodel.ProcessMessage = (fileprocess.FileName == "") ? fileprocess.ErrorMessage : "CreditDecision File Update Initiated ";

            FileProcessor.WriteToFile("File Name :" + fileprocess.FileName, errorPath);
            FileProcessor.WriteToFile("Batch Process Message :" + batchmodel.ProcessMessage, errorPath);

            // A failed download is closed straight away, with an end date set and the batch marked
            // as processed, because no records follow.
            if (fileprocess.ErrorMessage != "")
            {
                batchmodel.EndDate = DateTime.Now;
                batchmodel.IsProcess = true;
            }

            if (fileprocess.FileName != "")
            {

                var fileStream = new FileStream(localPath + fileprocess.FileName, FileMode.Open, FileAccess.Read);

                using (var streamReader = new StreamReader(fileStream, Encoding.UTF8))
                {
                    string creditOrder;
                    while ((creditOrder = streamReader.ReadLine()) != null)
                    {
                        // Lines whose trimmed length is not 38 are parsed as detail records. A
                        // 38-character line fills the batch's group client number, record count
                        // and total amount.
                        if (creditOrder.Trim().Length != 38)
                        {
                            ReadCreditDecisionRecord(lstCreditDecisionRecord, creditOrder);
                        }
                        else
                        {
                            batchmodel.GroupClientNo = creditOrder.Substring(2, 4);
                            // The count is five characters starting at column 24, and the total is
                            // nine characters starting at column 29, which ends at 38. For
                            // example, "00012" gives a count of 12.
                            batchmodel.RecordCount = Convert.ToInt32(creditOrder.Substring(24, 5));
                            batchmodel.TotalAmount = Convert.ToDecimal(creditOrder.Substring(29, 9));

                            FileProcessor.WriteToFile("Record Count :" + batchmodel.RecordCount.ToString(), errorPath);

                        }
                    }
                }

                fileStream.Close();
            }

            model.batchProcess = batchmodel;
            model.lstCreditDecisionRecord = lstCreditDecisionRecord;

            orderDecision.Save(model, uow);
            uow.SaveChanges();

            // The file is archived only after the records are saved.
            if (fileprocess.FileName != "")
            {
                // File.Move throws if the target name already exists; the per-file catch logs it,
                // and the next file is handled.
                File.Move(localPath + fileprocess.FileName, ConfigurationManager.AppSettings["CreditDecisionFilePath"] + fileprocess.FileName);

                FileProcessor.WriteToFile("The file moved to : " + ConfigurationManager.AppSettings["CreditDecisionFilePath"] + fileprocess.FileName, errorPath);
            }

            // Also written when the download failed, because the batch row carrying the error was
            // still saved.
            FileProcessor.WriteToFile("Data saved Successfully", errorPath);

        }


        /// <summary>
        /// Maps one detail line to a record by fixed columns. The last field ends at column 163, so
        /// a shorter line makes Substring throw. Numeric fields are parsed with no blank check, so
        /// a blank amount or count throws and the per-file catch skips the whole file.
        /// </summary>
        private static void ReadCreditDecisionRecord(List<CreditDecisionRecordModel> lstCreditDecision, string creditOrder)
        {
            CreditDecisionRecordModel crmodel = new CreditDecisionRecordModel();
            crmodel.GroupClientNo = creditOrder.Substring(2, 4);
            crmodel.ClientNo = creditOrder.Substring(6, 4);
            crmodel.IXRERIACustomerNo = creditOrder.Substring(17, 7);
            crmodel.ClientCustomerNo = creditOrder.Substring(24, 7);
            crmodel.CustomerName = creditOrder.Substring(39, 30);
            crmodel.ClientOrderNo = creditOrder.Substring(69, 12);
            crmodel.IXRERIAReferenceNo = creditOrder.Substring(91, 10);
            crmodel.OrderAmount = Convert.ToDecimal(creditOrder.Substring(101, 8));
            crmodel.ApprovedAmount = Convert.ToDecimal(creditOrder.Substring(109, 8));
            crmodel.ActionCode = creditOrder.Substring(117, 2);
            crmodel.ReasonCode1 = creditOrder.Substring(119, 2);
            crmodel.ReasonCode2 = creditOrder.Substring(121, 2);
            crmodel.ReasonCode3 = creditOrder.Substring(123, 2);
            crmodel.ReasonCode4 = creditOrder.Substring(125, 2);
            crmodel.ReasonCode5 = creditOrder.Substring(127, 2);
            // Each date is three two-character parts joined with slashes and parsed by
            // Convert.ToDateTime under the current culture. For "031524" the text is "03/15/24",
            // which parses only where the culture reads the month first.
            crmodel.OrderReceiptDate = Convert.ToDateTime(creditOrder.Substring(129, 2) + "/" + creditOrder.Substring(131, 2) + "/" + creditOrder.Substring(133, 2));
            crmodel.StartShipDate = Convert.ToDateTime(creditOrder.Substring(135, 2) + "/" + creditOrder.Substring(137, 2) + "/" + creditOrder.Substring(139, 2));
            crmodel.EndShipDate = Convert.ToDateTime(creditOrder.Substring(141, 2) + "/" + creditOrder.Substring(143, 2) + "/" + creditOrder.Substring(145, 2));
            // Term days are three digits; for example, "030" gives 30.
            crmodel.Termdays = Convert.ToInt32(creditOrder.Substring(147, 3));
            crmodel.CreditLineAmount = Convert.ToDecimal(creditOrder.Substring(150, 9));
            crmodel.CreditLineType = Convert.ToInt32(creditOrder.Substring(159, 1));
            crmodel.CreditApproverNo = Convert.ToInt32(creditOrder.Substring(160, 3));

            lstCreditDecision.Add(crmodel);
        }

    }
}
