using System;
using System.Configuration;
using WinSCP;

namespace JALRINEX.Common
{
    /// <summary>
    /// SFTP downloads from the verified-invoice server named by the ServerHostName, ServerPort,
    /// ServerUserName, ServerPassword, ServerSshHostKeyFingerprint and ServerSshPrivateKeyPath
    /// settings (the ones VerifiedInvoiceUpdate opens its own sessions with).
    /// </summary>
    public static class ServerFileProcessorWinSCP
    {
        /// <summary>
        /// Downloads the remote file to the local file. A failure is only logged: the caller judges
        /// the download by the local file existing.
        /// </summary>
        public static void DownloadFile(string remotePath, string localPath, string logPath)
        {
            FileProcessorWinSCP.DownloadFile(GetSessionOptions, remotePath, localPath, logPath);
        }

        private static SessionOptions GetSessionOptions()
        {
            string port = ConfigurationManager.AppSettings["ServerPort"];
            return new SessionOptions
            {
                Protocol = Protocol.Sftp,
                HostName = ConfigurationManager.AppSettings["ServerHostName"],
                PortNumber = string.IsNullOrEmpty(port) ? 0 : Convert.ToInt32(port),
                UserName = ConfigurationManager.AppSettings["ServerUserName"],
                Password = ConfigurationManager.AppSettings["ServerPassword"],
                SshHostKeyFingerprint = ConfigurationManager.AppSettings["ServerSshHostKeyFingerprint"],
                SshPrivateKeyPath = ConfigurationManager.AppSettings["ServerSshPrivateKeyPath"]
            };
        }
    }
}
