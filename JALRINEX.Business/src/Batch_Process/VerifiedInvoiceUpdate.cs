/*
 * Pulls verified-invoice CSV files from an SFTP outbox, loads their rows into the database through
 * the repositories, and sends one summary email per run. UpdateInvoiceStatus lists the matching
 * remote files and downloads each one under a timestamped local name. It then calls
 * DownloadAndUpdateStatus inside a UnitOfWork and saves that unit afterwards. After that it
 * deletes the remote copy. DownloadAndUpdateStatus maps CSV columns onto model properties by
 * header name through reflection, and it reports failure only by setting fileProcess.ErrorMessage.
 * The caller reads that field to decide which SendEmailByType message goes out at the end.
 */
using JALRINEX.Business.Common;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Models.BatchProcessing;
using JALRINEX.Models.General;
using JALRINEX.Repository;

using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JALRINEX.Business.Batch_Process
{
    /// <summary>
    /// Batch job for verified invoice files; SFTP connection settings are static and read from app
    /// settings once per type, while the folder and file-name settings are read per instance.
    /// </summary>
    public class VerifiedInvoiceUpdate: IVerifiedInvoiceUpdate
    {
        /// <summary>
        /// Public settable so another implementation can be assigned after construction; the
        /// constructor fills in the default repositories.
        /// </summary>
        public IBatchProcessRepository BatchRepository { get; set; }
        public IInvoiceVerifiedUpdateRepository UpdateRepository { get; set; }

        /// <summary>
        /// Local folder the downloaded CSV files are written to; DownloadAndUpdateStatus reads the
        /// same setting again to open them.
        /// </summary>
        private string filePath = ConfigurationManager.AppSettings["VerifiedInvoice"];
        /// <summary>
        /// Case-insensitive fragment a remote file name must contain to be processed; it is also
        /// the prefix of the local download name.
        /// </summary>
        private string fileName = ConfigurationManager.AppSettings["InvoiceFileName"];
        private static string sftpOutboxPath = ConfigurationManager.AppSettings["AXIMSFTPOutboxDirectory"];
        private static string hostName = ConfigurationManager.AppSettings["ServerHostName"];
        private static string port = ConfigurationManager.AppSettings["ServerPort"];
        private static string sshHostKeyFingerprint = ConfigurationManager.AppSettings["ServerSshHostKeyFingerprint"];
        private static string userName = ConfigurationManager.AppSettings["ServerUserName"];
        private static string password = ConfigurationManager.AppSettings["ServerPassword"];
        private static string sshPrivateKeyPath = ConfigurationManager.AppSettings["ServerSshPrivateKeyPath"];
       /// <summary>
       /// Log file path passed to every FileProcessor.WriteToFile call in this class except those
       /// in SendEmailByType.
       /// </summary>
       public static string errorPath = ConfigurationManager.AppSettings["InvoiceLogPath"];

        public VerifiedInvoiceUpdate()
        {
            BatchRepository = new BatchProcessRepository();
            UpdateRepository = new InvoiceVerifiedUpdateRepository();
        }

        /// <summary>
        /// Runs one pass: list, download, load, delete remote, then email; exceptions from
        /// connecting or listing land in the outer catch, which only logs and sends no email.
        /// </summary>
        public void UpdateInvoiceStatus()
        {
            try
            {
                // AllfileNames collects error messages rather than names, and ErrorFiles collects
                // local paths of files whose load finished with an empty ErrorMessage.
                List<WinSCP.RemoteFileInfo> fileInfosview = new List<WinSCP.RemoteFileInfo>();
                List<string> AllfileNames = new List<string>();
                List<string> ErrorFiles = new List<string>();

                // This session is used only for listing and is closed before any download; later
                // steps download through ServerFileProcessorWinSCP and open their own session to
                // delete.
                using (WinSCP.Session session = new WinSCP.Session())
                {
                    // Connect
                    WinSCP.SessionOptions sessionOptions = new WinSCP.SessionOptions
                    {
                        Protocol = WinSCP.Protocol.Sftp,
                        HostName = hostName,
                        UserName = userName,
                        Password = password,
                        SshHostKeyFingerprint = sshHostKeyFingerprint,
                        SshPrivateKeyPath = sshPrivateKeyPath
                    };
                    session.Open(sessionOptions);

                  

     
                    // EnumerationOptions.None lists the outbox folder without recursing into
                    // subfolders.
                    fileInfosview = session.EnumerateRemoteFiles("/" + sftpOutboxPath, "*", WinSCP.EnumerationOptions.None).ToList();

                   // Matching ignores case, so a fragment "inv" selects "Batch_INV-01.csv".
                   fileInfosview = fileInfosview .Where(x => x.Name.ToLower().Contains(fileName.ToLower())).ToList();
            


                }


                FileProcessor.WriteToFile("Verified Invoice Process Service started {0}", errorPath);

              

                // One model is reused for every file, so FileName and ErrorMessage are reset in
                // each branch before use.
                FileProcessModel fileProcess = new FileProcessModel();


                foreach (var file in fileInfosview)
                {
                    // Each file has its own try, so a failure on one file is logged and the loop
                    // moves on to the next.
                    try
                    {
                        // Parse filename and append "-" with datetime
                        string fileNameWithoutExt = Path.GetFileNameWithoutExtension(file.Name);
                        string extension = Path.GetExtension(file.Name);

                        // Cut at the last occurrence of '-' then append your own
                        int lastDashIndex = fileNameWithoutExt.LastIndexOf('-');
                        // Keeps everything up to and including the last dash: "Invoice-Report-001"
                        // gives "Invoice-Report-", while "Invoices" (no dash) or "-abc" (dash at
                        // index 0) gets a dash appended instead.
                        string baseName = lastDashIndex > 0 ? fileNameWithoutExt.Substring(0, lastDashIndex + 1) : fileNameWithoutExt + "-";

                        // hh is the 12-hour clock with no AM/PM marker, and the resolution is one
                        // second.
                        string currentDateTime = DateTime.Now.ToString("MMddyyyy-hhmmss");
                        // For "Invoice-Report-001.csv" this yields "Invoice-Report-" followed by
                        // the current MMddyyyy-hhmmss stamp and ".csv"; this name is the one
                        // checked in the repository and stored on each row as OriginalFileName.
                        string finalFileNameWithDate = baseName + currentDateTime + extension;

                        // check the existence of file in FileProcess that invoice identifier is in FileName
                        if (!UpdateRepository.GetFileName(finalFileNameWithDate))
                        {

                            string downloadFileName = Path.Combine(ConfigurationManager.AppSettings["InvoiceFileName"] + "-" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".csv");
                            string fullFileName = Path.Combine(filePath, downloadFileName);
                            string sourceServerPath = "/" + sftpOutboxPath + "/" + file.Name;
                            // Success is judged only by whether the local file exists afterwards.
                            ServerFileProcessorWinSCP.DownloadFile(sourceServerPath, fullFileName, errorPath);

                            if (File.Exists(fullFileName))
                            {
                                fileProcess.FileName = downloadFileName;
                                fileProcess.ErrorMessage = "";
                                // The unit is saved even when DownloadAndUpdateStatus failed,
                                // because that method catches its own exceptions instead of
                                // throwing.
                                using (var transaction = new UnitOfWork(new JALRINEXEntities()))
                                {
                                    DownloadAndUpdateStatus(fileProcess, finalFileNameWithDate, transaction);
                                    transaction.SaveChanges();

                                }


                                // An empty ErrorMessage means DownloadAndUpdateStatus finished
                                // without an exception; those local paths become attachments of
                                // the dailyverifiedreport email.
                                if (string.IsNullOrEmpty(fileProcess.ErrorMessage))
                                {
                                    ErrorFiles.Add(fullFileName);
                                }

                                // Once the local copy exists, the remote file is removed whether
                                // or not the load succeeded, so it will not be listed on the next
                                // run.
                                using (WinSCP.Session session = new WinSCP.Session())
                                {
                                    // Connect
                                    WinSCP.SessionOptions sessionOptions = new WinSCP.SessionOptions
                                    {
                                        Protocol = WinSCP.Protocol.Sftp,
                                        HostName = hostName,
                                        UserName = userName,
                                        Password = password,
                                        SshHostKeyFingerprint = sshHostKeyFingerprint,
                                        SshPrivateKeyPath = sshPrivateKeyPath
                                    };
                                    session.Open(sessionOptions);
                                    session.RemoveFiles(sourceServerPath);


                                }

                            }
                           
                            else
                            {
                                // A missing local file is recorded as a message for the
                                // internalerror email, and the remote file is left in place.
                                fileProcess.FileName = "";
                                fileProcess.ErrorMessage = "Error Downloading File: " + file.Name;
                                AllfileNames.Add(fileProcess.ErrorMessage);
                            }
                        
                        }
                    }
                    catch (Exception e)
                    {
                        // Exception messages join the same list as download failures for the
                        // internalerror email.
                        FileProcessor.WriteToFile("Error processing file " + file.Name + ": " + e.Message, errorPath);
                        AllfileNames.Add(e.Message);
                    }
                }
                // Only one email is sent: dailyverifiedreport if any file loaded, otherwise
                // missingverifiedreport if nothing matched, otherwise internalerror if messages
                // were collected. If files matched but none was downloaded and none failed, no
                // email is sent.
                if (ErrorFiles.Count > 0)
                    SendEmailByType("dailyverifiedreport", ErrorFiles.ToArray());
                else if (fileInfosview.Count == 0)
                {
                    SendEmailByType("missingverifiedreport");
                }
                else if (AllfileNames.Count > 0)
                {
                    // Each collected message goes on its own line of the email body.
                    string errorFilename = string.Join(Environment.NewLine, AllfileNames);
                    SendEmailByType("internalerror", errorMessage: errorFilename);
                }

                FileProcessor.WriteToFile("Verified Invoice Process Service stopped {0}", errorPath);
            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Verified Invoice Process Service Error on: {0} " + ex.Message + ex.StackTrace, errorPath);
            }
        }

        /// <summary>
        /// Reads the downloaded file named by fileprocess.FileName, stamps originalFilename on
        /// every row, and saves the rows plus one batch record through the given unit of work. It
        /// does not commit; the caller calls SaveChanges. On any exception it sets
        /// fileprocess.ErrorMessage and sends a clienterror email with the local file attached.
        /// </summary>
        public void DownloadAndUpdateStatus(FileProcessModel fileprocess, string originalFilename, IUnitOfWork uow)
        {
            string filename = Path.Combine(ConfigurationManager.AppSettings["VerifiedInvoice"], fileprocess.FileName);

            try
            {
                InvoiceVerifiedUpdateModel updateModel = new InvoiceVerifiedUpdateModel();
                BatchProcessModel batchProcess = new BatchProcessModel();
                batchProcess.BatchTypeId = 3;
                batchProcess.FileName = fileprocess.FileName;
                batchProcess.StartedBy = 1;
                batchProcess.StartedDate = DateTime.Now;
                // The error text is used only when FileName is empty; the caller in this file
                // always passes a non-empty name, so the initiated message is used.
                batchProcess.ProcessMessage = String.IsNullOrEmpty(fileprocess.FileName) ? fileprocess.ErrorMessage : "VerifiedInvoice File Update Initiated";
                FileProcessor.WriteToFile("File Name :" + fileprocess.FileName, errorPath);
                FileProcessor.WriteToFile("Batch Process Message :" + batchProcess.ProcessMessage, errorPath);
                // When an error message comes in, the batch is stamped as ended and processed
                // before the file is read.
                if (!String.IsNullOrEmpty(fileprocess.ErrorMessage))
                {

                    batchProcess.EndDate = DateTime.Now;
                    batchProcess.IsProcess = true;
                }
               

                List<JALRINEX.Models.VerifiedInvoiceUpdate> invoiceVerifiedData = new List<JALRINEX.Models.VerifiedInvoiceUpdate>();
                // Sums every decimal property of every row, not one amount column: a row with
                // decimal columns 10 and 5 adds 15.
                decimal totalAmount=0m;
                using (StreamReader reader = new StreamReader(filename))
                {
                    using (CsvReader csv = new CsvReader(reader))
                    {
                        
                        
                        
                        // The first record is the header, blank lines are skipped and fields are
                        // trimmed.
                        csv.Configuration.HasHeaderRecord = true;
                        csv.Configuration.IgnoreBlankLines = true;
                        csv.Configuration.TrimOptions = TrimOptions.Trim;

                        // Step 1: Read header
                        csv.Read();
                        // ReadHeader needs the preceding Read to have loaded the first record.
                        csv.ReadHeader();
                        var properties = typeof(JALRINEX.Models.VerifiedInvoiceUpdate).GetProperties(BindingFlags.Public | BindingFlags.Instance);

                        // Spaces are removed from header names, so a header "Invoice Number"
                        // matches a property InvoiceNumber, ignoring case.
                        string[] headerItems = csv.Context.HeaderRecord.Select(h => h.Trim().Replace(" ", "")).ToArray();
                      

                        var modelProperties = properties.Select(p => p.Name.Trim().Replace(" ", "")).ToList();
                        // Any header column without a matching property rejects the whole file
                        // before rows are read, while properties missing from the header are
                        // allowed and keep their defaults.
                        var diff = headerItems.Except(modelProperties, StringComparer.OrdinalIgnoreCase).ToList();
                        if (diff.Any())
                        {
                            throw new Exception("Header mismatch in file " + fileprocess.FileName + ".");
                        }
                        while (csv.Read())
                        {
                            
                            // Defaults are set first, so a CSV column whose header matches one of
                            // these properties, such as Id, overwrites it.
                            var changeInvPO = new JALRINEX.Models.VerifiedInvoiceUpdate
                            {
                                Id = 0,
                                IsUpdated = false,
                                CreatedBy = 1,
                                CreatedOn = DateTimeOffset.Now,
                                OriginalFileName = originalFilename
                                
                            };
                            foreach (var prop in properties)
                            {
                                string propertyName = prop.Name.Trim().Replace(" ", "");
                                if (headerItems.Any(h => string.Equals(h, propertyName, StringComparison.OrdinalIgnoreCase)))
                                {
                                    try
                                    {
                                        // FindIndex returns the first match, so only the first of
                                        // two equally named columns is read.
                                        int colIndex = Array.FindIndex(headerItems, h =>
                                            string.Equals(h, propertyName, StringComparison.OrdinalIgnoreCase));

                                        string colValue = csv.GetField(colIndex)?.Trim();

                                        // Empty cells leave the property at its initializer or
                                        // default value.
                                        if (!string.IsNullOrEmpty(colValue))
                                        {
                                            if (prop.PropertyType == typeof(DateTimeOffset) || prop.PropertyType == typeof(DateTimeOffset?))
                                            {
                                                string[] dateFormats = {
                                                        "dd-MM-yyyy",
                                                        "yyyy-MM-dd",
                                                        "M/d/yyyy",
                                                        "MM/dd/yyyy",
                                                        "dd-MM-yyyy HH:mm",
                                                        "yyyy-MM-dd HH:mm:ss",
                                                        "dd-MM-yyyy HH:mm:ss",
                                                        "yyyy-MM-dd h:mm:ss tt" // <-- added for "2025-07-25 11:45:42 PM"
                                                    };
                                                // A value that fits none of the formats is skipped
                                                // silently, leaving the property unchanged.
                                                if (DateTime.TryParseExact(colValue, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate))
                                                {
                                                    // The parsed clock time is stored with a zero offset
                                                    // whatever the server's time zone is.
                                                    prop.SetValue(changeInvPO, new DateTimeOffset(parsedDate, TimeSpan.Zero));
                                                }
                                            }
                                            else if (prop.PropertyType == typeof(int?) || prop.PropertyType == typeof(int))
                                            {
                                                if (int.TryParse(colValue, out int intVal))
                                                {
                                                    prop.SetValue(changeInvPO, intVal);
                                                }
                                                else
                                                {
                                                    // A non-numeric value sets null; if the property
                                                    // cannot take it, the catch below logs the error.
                                                    prop.SetValue(changeInvPO, null);
                                                }
                                            }
                                            else if (prop.PropertyType == typeof(decimal?) || prop.PropertyType == typeof(decimal))
                                            {
                                                // Currency symbols and thousands separators are
                                                // stripped first: "$1,234.50" parses to 1234.50,
                                                // which is stored and added to totalAmount.
                                                // Unparseable amounts are skipped without a log
                                                // entry.
                                                if (decimal.TryParse(colValue.Replace("$", "").Replace(",", "").Trim(), out decimal decVal))
                                                {
                                                    prop.SetValue(changeInvPO, decVal);
                                                    totalAmount += decVal; // Accumulate total amount
                                                }
                                                
                                            }
                                            else if (prop.PropertyType == typeof(string))
                                            {
                                                prop.SetValue(changeInvPO, colValue);
                                            }
                                            else
                                            {
                                                // Other property types go through
                                                // Convert.ChangeType, for example "true" to bool; a
                                                // conversion exception is logged below and the
                                                // property stays unset.
                                                object converted = Convert.ChangeType(colValue, prop.PropertyType);
                                                prop.SetValue(changeInvPO, converted);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A bad cell costs only that property; the row is still
                                        // kept.
                                        FileProcessor.WriteToFile("Error setting property " + prop.Name + ": " + ex.Message, errorPath);
                                        // log and continue
                                    }
                                }
                            }

                            // Rows are added even when some of their properties failed to convert.
                            invoiceVerifiedData.Add(changeInvPO);
                        }
                    }
                }

       
                // RecordCount counts data rows read after the header, blank lines excluded.
                batchProcess.RecordCount = invoiceVerifiedData.Count;
                batchProcess.TotalAmount = totalAmount;
                



                updateModel.LstVerifiedInvoiceUpdate = invoiceVerifiedData;

                updateModel.batchProcess = batchProcess;
                // Rows and batch record go to the repository through the caller's unit of work, so
                // nothing is written until the caller calls SaveChanges.
                UpdateRepository.Save(updateModel, uow);
                FileProcessor.WriteToFile("InvoiceVerifiedData updated Successfully", errorPath);
            }
            catch (Exception e)
            {
                // The caller checks this field to tell a failed load from a successful one.
                fileprocess.ErrorMessage = e.Message;
                FileProcessor.WriteToFile("Error processing file " + fileprocess.FileName + ": " + e.Message + ")$", errorPath);

               
                // The attachment is the local copy, which the caller leaves on disk.
                SendEmailByType("clienterror", new[] { filename}, e.Message);
            }
        }



        /// <summary>
        /// Builds a dynamic payload with recipients and attachments, wraps it in a one-item list
        /// and passes it to the EmailServices method for the given type. Type matching ignores
        /// case.
        /// </summary>
        public void SendEmailByType(string emailType, string[] attachments = null, string errorMessage = "", string fileName = "")
        {
            try
            {

                dynamic email = new ExpandoObject();
                var errorList = new List<object>();
                // A null attachments argument becomes an empty array in the payload.
                var lstAttachments = attachments?.ToList() ?? new List<string>();
                // internalerror goes to the technical-issue list and every other type goes to the
                // verification list; addresses are split on commas without trimming.
                var toEmails = emailType.Equals("internalerror", StringComparison.OrdinalIgnoreCase)
                ? ConfigurationManager.AppSettings["TechnicalIssueVerificationEmails"].Split(',')
                : ConfigurationManager.AppSettings["VerificationFileEmails"].Split(',');



                switch (emailType.ToLower())
                {
                    case "dailyverifiedreport":
                        email.Email = toEmails;
                        email.Attachments = lstAttachments.ToArray();
                        errorList.Add(email);
                        new EmailServices().SendDailyVerifiedReportEmail(errorList);
                        break;

                    // Missing-file and internal-error payloads also carry CheckedOn, and
                    // internal-error and client-error payloads carry ErrorMessage.
                    case "missingverifiedreport":
                        email.Email = toEmails;
                        email.Attachments = lstAttachments.ToArray();
                        email.CheckedOn = DateTime.Now;
                        errorList.Add(email);   
                        new EmailServices().SendNoFileNotificationEmail(errorList);
                        break;

                    case "internalerror":
                        email.Email = toEmails;
                        email.Attachments = lstAttachments.ToArray();
                        email.ErrorMessage = errorMessage;
                        email.CheckedOn = DateTime.Now;
                        errorList.Add(email);
                        new EmailServices().SendInternalErrorVerificationEmail(errorList);
                        break;

                    case "clienterror":
                        email.Email = toEmails;
                        email.Attachments = lstAttachments.ToArray();
                        email.ErrorMessage = errorMessage;
                        errorList.Add(email);
                        new EmailServices().SendClientErrorEmail(errorList);
                        break;

                    default:
                        // Unknown types and send failures are logged to "error.log" rather than
                        // errorPath.
                        FileProcessor.WriteToFile("Unknown email type: " + emailType, "error.log");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Send failures are swallowed here, so a failed email never stops the batch run.
                FileProcessor.WriteToFile("Error sending email ("+ emailType +"): " + ex.Message, "error.log");
            }
        }

        /// <summary>
        /// Splits on '/' if present, otherwise on '-', zero-pads the first two parts and parses the
        /// result as MM/dd/yyyy: parts "3" and "7" become "03" and "07". Fewer than three parts
        /// throws an index exception, and an unparseable result throws from ParseExact.
        /// </summary>
        public DateTime GetDateTime(string csvData)
        {
            string[] dateArray = csvData.Contains("/") ? csvData.Split('/') : csvData.Split('-');

            var dateTime = (dateArray[0].Length < 2 ? "0" + dateArray[0] : dateArray[0]) + "/" +
                            (dateArray[1].Length < 2 ? "0" + dateArray[1] : dateArray[1]) + "/" + dateArray[2];

            return DateTime.ParseExact(dateTime, "MM/dd/yyyy", null);
        }
    }
}
