using System;
using System.Configuration;
using WinSCP;

namespace JALRINEX.Common
{
    /// <summary>
    /// SFTP transfers with the partner server named by the HostName, UserName, Password and
    /// SshHostKeyFingerprint settings (SFTP port 22, as the batch jobs' own sessions use).
    /// </summary>
    public static class FileProcessorWinSCP
    {
        /// <summary>
        /// Downloads the remote file to the local file. A failure is only logged: callers judge the
        /// download by the local file existing.
        /// </summary>
        public static void DownloadFile(string remotePath, string localPath, string logPath)
        {
            DownloadFile(GetSessionOptions, remotePath, localPath, logPath);
        }

        /// <summary>The download from the server the options name (ServerFileProcessorWinSCP hands its own); they
        /// are read inside the logged attempt.</summary>
        internal static void DownloadFile(Func<SessionOptions> sessionOptions, string remotePath, string localPath, string logPath)
        {
            try
            {
                using (Session session = new Session())
                {
                    session.Open(sessionOptions());
                    session.GetFiles(remotePath, localPath).Check();
                }
                WriteToFile("Downloaded " + remotePath + " to " + localPath, logPath);
            }
            catch (Exception ex)
            {
                WriteToFile("Error downloading " + remotePath + ": " + ex.Message, logPath);
            }
        }

        /// <summary>
        /// Uploads the local file into the remote folder under its own name. A failure is logged
        /// and thrown, so the caller does not go on as if the file had been sent.
        /// </summary>
        public static void UploadFile(string remotePath, string localPath, string logPath)
        {
            try
            {
                using (Session session = new Session())
                {
                    session.Open(GetSessionOptions());
                    session.PutFiles(localPath, remotePath.EndsWith("/") ? remotePath : remotePath + "/").Check();
                }
                WriteToFile("Uploaded " + localPath + " to " + remotePath, logPath);
            }
            catch (Exception ex)
            {
                WriteToFile("Error uploading " + localPath + ": " + ex.Message, logPath);
                throw;
            }
        }

        public static void WriteToFile(string message, string path)
        {
            FileProcessor.WriteToFile(message, path);
        }

        private static SessionOptions GetSessionOptions()
        {
            return new SessionOptions
            {
                Protocol = Protocol.Sftp,
                HostName = ConfigurationManager.AppSettings["HostName"],
                UserName = ConfigurationManager.AppSettings["UserName"],
                Password = ConfigurationManager.AppSettings["Password"],
                SshHostKeyFingerprint = ConfigurationManager.AppSettings["SshHostKeyFingerprint"]
            };
        }
    }
}
