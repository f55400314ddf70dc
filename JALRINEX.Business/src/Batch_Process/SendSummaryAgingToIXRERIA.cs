/*
 * Writes a fixed-format aging file of customer balance records, uploads it to an SFTP inbox and
 * stores a copy in the database, logging each step to a path from app settings. The main method
 * loads all records and writes them grouped by RefactorTypeNo, with an 'S' subtotal line after
 * each group and one 'T' total line at the end. It closes the file before uploading and saving,
 * since both read it back from disk. Failures at every stage are logged and swallowed rather than
 * thrown, so the caller is not told when a run fails.
 */
using JALRINEX.Common;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using JALRINEX.Models;

namespace JALRINEX.Business.Batch_Process
{
    public class SendSummaryAgingToIXRERIA : ISendSummaryAgingToIXRERIA
    {
        public IMasterCustomerListDetailRepository Repository { get; set; }

        public IIxreriaAximReportRespository ReportRepository { get; set; }
        /// <summary>
        /// Static and read from configuration once for the type, and shared with the static
        /// UploadFiletoSFTP, which cannot reach instance fields.
        /// </summary>
        public static string errorPath = ConfigurationManager.AppSettings["IXRERIAAgingLogPath"];

        public SendSummaryAgingToIXRERIA()
        {
            Repository = new MasterCustomerListDetailRepository();
            ReportRepository = new IxreriaAximReportRespository();
        }

        /// <summary>
        /// Generation Of IXRERIA Summary Aging File
        /// </summary>
        public void generateIXRERIAAgingAndSendFile()
        {
            try
            {
                FileProcessor.WriteToFile("Send Aging Summary To IXRERIA Service Started {0}", errorPath);
                FileProcessor.WriteToFile("Detailed Logging : ", errorPath);
                // The local file name is folder + base name + '_' + today's date as MMddyyyy +
                // '.cn'. The settings are concatenated directly, so the folder value must end in a
                // path separator, and a second run on the same day builds the same name.
                string logPath = ConfigurationManager.AppSettings["IXRERIAAgingPath"] + ConfigurationManager.AppSettings["IXRERIAAgingFileName"] + "_" + DateTime.Now.ToString("MMddyyyy") + ".cn";
                FileProcessor.WriteToFile("Local File Path:" + logPath, errorPath);
                List<IXRERIASummaryBalanceAgingModel> reclist = Repository.GetIXRERIAAgingList();

                // AllRecCount counts only detail rows across all groups, so the 'T' line reports
                // the same number as the sum of all 'S' line counts.
                int AllRecCount = reclist.Count();
                // With no records the method returns before any file is created, so nothing is
                // uploaded or saved for that run.
                if (AllRecCount == 0)
                {
                    FileProcessor.WriteToFile("No Aging details to Send to IXRERIA {0}", errorPath);
                    return;
                }

                // Opening the writer creates the file, or overwrites an existing file of the same
                // name.
                StreamWriter writer = new StreamWriter(logPath);
                // Each distinct RefactorTypeNo forms one group whose detail rows are followed by
                // its subtotal line. Records of types A and B yield A rows, A subtotal, B rows, B
                // subtotal, then the single total line.
                foreach (string refactor in reclist.Select(x => x.RefactorTypeNo).Distinct().ToList())
                {
                    List<IXRERIASummaryBalanceAgingModel> recs = new List<IXRERIASummaryBalanceAgingModel>();
                    recs = reclist.Where(x => x.RefactorTypeNo == refactor).ToList();
                    // The count is taken before the rows are written, so the subtotal carries the
                    // full group size even if writing a row fails partway.
                    int count = recs.Count();

                    //Add the Batch Records to Writer 
                    generateAgingRecordsRowData(writer, recs);

                    // Add Client Sub Total Line to the Writer 
                    AddClientSubTotalSummary(writer, count, refactor);
                }


                // Add Transaction Total Line to the Writer 
                AddTransactionTotalSummary(writer, AllRecCount);

                // Close the File Stream.
                writer.Close();

                // Upload IXRERIA Aging File to SFTP
                UploadFiletoSFTP(logPath);
                // Saving File in Database.
                SaveFileInDB(logPath);




            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Error : " + ex.ToString() + " {0}", errorPath);
            }

        }

        /// <summary>
        /// Generating IXRERIA Aging files from list of Records
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="rec"></param>
        public void generateAgingRecordsRowData(StreamWriter writer, List<IXRERIASummaryBalanceAgingModel> rec)
        {
            // An exception on any row is logged here and not passed on, so the remaining rows of
            // this group are skipped while the caller still goes on to write the subtotal.
            try
            {
                foreach (IXRERIASummaryBalanceAgingModel summaryagingrow in rec)
                {
                    // Fields are appended with no padding or separators. The fixed width of each
                    // column depends on the values coming already padded from GetIXRERIAAgingList.
                    StringBuilder builder = new StringBuilder();

                    builder.Append(summaryagingrow.RefactorTypeNo);
                    builder.Append(summaryagingrow.RecordType);
                    builder.Append(summaryagingrow.RefactorNumber);
                    builder.Append(summaryagingrow.MasterCustomerName);
                    builder.Append(summaryagingrow.Address1);
                    builder.Append(summaryagingrow.Address2);
                    builder.Append(summaryagingrow.City);
                    builder.Append(summaryagingrow.State);
                    builder.Append(summaryagingrow.Zip);
                    builder.Append(summaryagingrow.Country);
                    builder.Append(summaryagingrow.CountryCode);
                    builder.Append(summaryagingrow.Phone);
                    builder.Append(summaryagingrow.AmountOutstanding);
                    builder.Append(summaryagingrow.Current);
                    builder.Append(summaryagingrow.Days_1_9);
                    builder.Append(summaryagingrow.Days_10_30);
                    builder.Append(summaryagingrow.Days_31_60);
                    builder.Append(summaryagingrow.Days_61_90);
                    builder.Append(summaryagingrow.Days_above90);
                    builder.Append(summaryagingrow.Credits);
                    builder.Append(summaryagingrow.DisputedAmount);

                    // Writes the builder's text followed by a newline, giving one record per line.
                    writer.WriteLine(builder);
                }
            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Error : " + ex.ToString() + " {0}", errorPath);
            }
        }

        /// <summary>
        /// Adding the Subtotal to Writer
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="count"></param>
        /// <param name="refactorTypeNo"></param>
        public void AddClientSubTotalSummary(StreamWriter writer, int count, string refactorTypeNo)
        {
            // Adding the Subtotal Line
            StringBuilder summaryRecord = new StringBuilder();
            // The subtotal layout is the type number right-aligned in 4 characters, the letter S,
            // the row count right-aligned in 6, then today's date as MMddyy. For type '7' with 12
            // rows that is '   7S    12' followed by the date. PadLeft never truncates, so a
            // longer type number or a count over 999999 widens the line.
            summaryRecord.Append(refactorTypeNo.PadLeft(4, ' '));
            summaryRecord.Append('S');
            summaryRecord.Append(count.ToString().PadLeft(6, ' '));
            summaryRecord.Append(DateTime.Now.ToString("MMddyy"));

            writer.WriteLine(summaryRecord);
        }

        /// <summary>
        /// Adding the TransactionTotalSummary to Writer
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="count"></param>
        public void AddTransactionTotalSummary(StreamWriter writer, int count)
        {
            StringBuilder summaryRecord = new StringBuilder();
            // The total line keeps the subtotal layout but leaves the 4-character type field blank
            // and uses the letter T.
            summaryRecord.Append("".PadLeft(4, ' '));
            summaryRecord.Append('T');
            summaryRecord.Append(count.ToString().PadLeft(6, ' '));
            summaryRecord.Append(DateTime.Now.ToString("MMddyy"));

            writer.WriteLine(summaryRecord);
        }

        /// <summary>
        /// Upload File to SFTP Folder
        /// </summary>
        /// <param name="path"></param>
        private static void UploadFiletoSFTP(string path)
        {
            try
            {
                // A missing local file is logged and skipped rather than raised.
                if (File.Exists(path))
                {
                    // This server path is only written to the log; the upload itself uses the SFTP
                    // inbox directory and the local file path.
                    string logPath = ConfigurationManager.AppSettings["FTPPath"] + ConfigurationManager.AppSettings["IXRERIAAgingFileName"] + "_" + DateTime.Now.ToString("MMddyyyy") + ".cn";
                    string sftpPath = ConfigurationManager.AppSettings["SFTPInboxDirectory"];
                    FileProcessor.WriteToFile("Server File Path:" + logPath, errorPath);
                    FileProcessorWinSCP.UploadFile(sftpPath, path, errorPath);
                    FileProcessor.WriteToFile("Upload Done  Successfully for " + logPath, errorPath);
                }
                else
                {
                    FileProcessor.WriteToFile("ERROR File Does not exists for path : " + path, errorPath);
                }
            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Error Sending File to SFTP : " + ex.ToString() + " {0}", errorPath);
            }
        }

        /// <summary>
        /// Saving the IXRERIA FIle in Database
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private int SaveFileInDB(string path)
        {
            int result = 0;
            try
            {
                IxreriaAximReport model = new IxreriaAximReport();
                model.Description = "IXRERIA Aging Summary File Created By Daily Batch Process";
                model.IsIXRERIA = true;
                model.IsActive = true;
                model.CreatedOn = DateTimeOffset.Now;
                model.CreatedBy = null;
                model.FileName = System.IO.Path.GetFileName(path);
                // Reads the whole file into memory, which relies on the writer having been closed
                // first so all buffered lines are on disk.
                model.FileData = System.IO.File.ReadAllBytes(path);
                result = ReportRepository.Save(model);

            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Error Saving File In Database : " + ex.ToString() + " {0}", errorPath);
            }
            // Returns what the repository Save returned, or 0 when an exception was caught and
            // logged.
            return result;

        }

    }
}
