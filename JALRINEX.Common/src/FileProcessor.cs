using System;
using System.Configuration;
using System.IO;
using System.Net;
using JALRINEX.Models;

namespace JALRINEX.Common
{
    /// <summary>
    /// Log lines and plain FTP copies for the batch processes.
    /// </summary>
    public static class FileProcessor
    {
        private static readonly object logLock = new object();

        /// <summary>
        /// Appends the message as one line to the log file at path, creating its folder. A "{0}"
        /// in the message ("Service started {0}") is filled with the current date and time.
        /// </summary>
        public static void WriteToFile(string message, string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            lock (logLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(path, message.Replace("{0}", DateTime.Now.ToString()) + Environment.NewLine);
            }
        }

        /// <summary>
        /// Copies ftpPath + fileName (an ftp:// address, logged in with the UserName and Password
        /// settings, or a file:// address) to localPath + fileName. On success FileName is the
        /// file's name and ErrorMessage is empty; on failure FileName is empty and ErrorMessage
        /// says why.
        /// </summary>
        public static FileProcessModel CopyFileFromFTP(string ftpPath, string localPath, string fileName)
        {
            FileProcessModel fileProcess = new FileProcessModel();
            try
            {
                WebRequest request = WebRequest.Create(ftpPath + fileName);
                if (request is FtpWebRequest)
                {
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["UserName"], ConfigurationManager.AppSettings["Password"]);
                }
                using (WebResponse response = request.GetResponse())
                using (Stream source = response.GetResponseStream())
                using (FileStream target = File.Create(localPath + fileName))
                {
                    source.CopyTo(target);
                }
                fileProcess.FileName = fileName;
                fileProcess.ErrorMessage = "";
            }
            catch (Exception ex)
            {
                fileProcess.FileName = "";
                fileProcess.ErrorMessage = "Error Downloading File: " + fileName + " " + ex.Message;
            }
            return fileProcess;
        }
    }
}
