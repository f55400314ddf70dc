/*
 * Builds a daily aging CSV from the customer list repository, writes it to a dated local file,
 * emails it as an attachment, and stores the file's bytes in the database.
 * generateAXIMAgingAndSendFile runs these steps in that order and stops early when the repository
 * returns no rows. Errors are written to the log named by the AXIMAgingLogPath setting.
 * SaveFileInDB has its own catch, so a database failure is logged after the email has already gone
 * out and returns 0 instead of throwing.
 */
using JALRINEX.Business.Common;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace JALRINEX.Business.Batch_Process
{
    public class SendAgingToAXIM : ISendAgingToAXIM
    {
        public static string errorPath = ConfigurationManager.AppSettings["AXIMAgingLogPath"];
        public IMasterCustomerListDetailRepository Repository { get; set; }
        public IIxreriaAximReportRespository ReportRepository { get; set; }

        #region "instantiat base table details"

        public SendAgingToAXIM()
        {

            this.Repository = new MasterCustomerListDetailRepository();
            this.ReportRepository = new IxreriaAximReportRespository();

        }

        #endregion

        public void generateAXIMAgingAndSendFile()
        {
            try
            {
                FileProcessor.WriteToFile("Send Aging Summary To IXRERIA Service Started {0}", errorPath);
                FileProcessor.WriteToFile("Detailed Logging : ", errorPath);

                // The AXIMAgingPath and AXIMAgingFileName settings are joined directly, followed
                // by "_" and the date as two-digit month, two-digit day and four-digit year. A run
                // on the fifth day of the third month gives "_0305" plus the year, then ".csv".
                string AXIMPath = ConfigurationManager.AppSettings["AXIMAgingPath"] + ConfigurationManager.AppSettings["AXIMAgingFileName"] + "_" + DateTime.Now.ToString("MMddyyyy") + ".csv";

                FileProcessor.WriteToFile("Local File Path:" + AXIMPath, errorPath);

                List<AXIMAgingModel> aximimlist = Repository.GetAXIMAgingList();

                // An empty list ends the run after a log line, with no file, email or database
                // row.
                if (aximimlist.Count == 0)
                {
                    FileProcessor.WriteToFile("No AXIM Aging details to Send to IXRERIA {0}", errorPath);
                    return;
                }

                // ServiceStack writes the list as CSV, with a header row built from the model's
                // property names.
                string AXIMListCSV = CsvSerializer.SerializeToCsv(aximimlist);

                // StreamWriter(path) overwrites an existing file of that name, so a second run on
                // the same day replaces the earlier file.
                StreamWriter sw = new StreamWriter(AXIMPath);
                sw.WriteLine(AXIMListCSV.ToString());
                sw.Close();

                // The writer is already closed here, so the email and the database save can both
                // read the finished file.
                SendAXIMAgingAsEmail(AXIMPath);
                SaveFileInDB(AXIMPath);
            }
            catch (System.Exception ex)
            {
                FileProcessor.WriteToFile("Error : " + ex.ToString() + " {0}", errorPath);
            }
        }

        /// <summary>
        /// Uploads the file under the same dated name to the folder in the FTPPath setting, using
        /// binary passive mode and the UserName and Password settings. Nothing happens if the local
        /// file does not exist, and any failure is logged rather than thrown.
        /// </summary>
        private static void UploadFiletoFTP(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    //Create FTP Request.
                    string ServerPath = ConfigurationManager.AppSettings["FTPPath"] + ConfigurationManager.AppSettings["AXIMAgingFileName"] + "_" + DateTime.Now.ToString("MMddyyyy") + ".csv";

                    FileProcessor.WriteToFile("Server File Path:" + ServerPath, errorPath);

                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ServerPath);
                    request.Method = WebRequestMethods.Ftp.UploadFile;

                    request.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["UserName"], ConfigurationManager.AppSettings["Password"]);

                    request.UseBinary = true;
                    request.UsePassive = true;
                    // With KeepAlive off, the connection is closed after this single request.
                    request.KeepAlive = false;

                    //Load the file

                    using (Stream fileStream = request.GetRequestStream())
                    {
                        using (FileStream stream = File.OpenRead(path))
                        {
                            stream.CopyTo(fileStream);
                            long size = stream.Position;
                        }
                    }
                    // Getting the response completes the upload, and its status description is
                    // what gets logged.
                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        long size = response.ContentLength;

                        FileProcessor.WriteToFile("Upload File Complete, status {0} - " + response.StatusDescription, errorPath);
                    }
                }
            }
            catch (System.Exception ex)
            {
                FileProcessor.WriteToFile("Error Sending File to FTP : " + ex.ToString() + " {0}", errorPath);

            }
        }

        /// <summary>
        /// Builds one dynamic sender entry and hands it to the email service. The entry holds the
        /// AXIMSummaryAgingEmailIds setting split on commas, the recipient name setting, today's
        /// date as MM/dd/yyyy, and the file path as the only attachment. The split does not trim,
        /// so "one, two" gives "one" and " two".
        /// </summary>
        private static void SendAXIMAgingAsEmail(string path)
        {
            dynamic sender = new ExpandoObject();
            List<object> senderList = new List<object>();

            var EmailCC = ConfigurationManager.AppSettings["AXIMSummaryAgingEmailIds"];
            string CCRecepientName = ConfigurationManager.AppSettings["AXIMSummaryAgingReceipentName"];
            sender.Email = EmailCC.Split(',');
            sender.RecipientsName = CCRecepientName;
            sender.CreatedDate = DateTime.Now.ToString("MM/dd/yyyy");
            sender.Attachments = new[] { path };
            senderList.Add(sender);

            EmailServices processEmail = new EmailServices();
            processEmail.SendAXIMAgingEmail(senderList);
        }

        /// <summary>
        /// Stores the whole file as bytes under its bare file name, with IsIXRERIA false, IsActive
        /// true and no creator. It returns the id from the repository, or 0 if any step throws.
        /// </summary>
        private int SaveFileInDB(string path)
        {
            int id = 0;
            try
            {
                IxreriaAximReport ixreriaAximReport = new IxreriaAximReport();
                ixreriaAximReport.Description = "AXIM Aging File Created By Daily Batch Process";
                ixreriaAximReport.IsIXRERIA = false;
                ixreriaAximReport.IsActive = true;
                ixreriaAximReport.CreatedOn = DateTimeOffset.Now;
                ixreriaAximReport.CreatedBy = null;
                ixreriaAximReport.FileName = Path.GetFileName(path);
                ixreriaAximReport.FileData = File.ReadAllBytes(path);

                id = ReportRepository.Save(ixreriaAximReport);
            }
            catch (System.Exception ex)
            {
                FileProcessor.WriteToFile("Error Saving File In Database : " + ex.ToString() + " {0}", errorPath);
            }

            return id;
        }
    }
}
