// Stand-in for WinSCP's .NET assembly (WinSCPnet.dll), which no package registry serves.
// Written from the project's calls only: Open, EnumerateRemoteFiles and RemoveFiles
// (GetOrderDecision.cs, VerifiedInvoiceUpdate.cs), GetFiles and PutFiles (JALRINEX.Common's
// FileProcessorWinSCP helpers), Dispose. It hands on to SSH.NET's SftpClient and, like WinSCP,
// refuses a server whose host key does not match SessionOptions.SshHostKeyFingerprint.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Renci.SshNet;

namespace WinSCP
{
    public sealed class Session : IDisposable
    {
        private SftpClient client;

        public void Open(SessionOptions sessionOptions)
        {
            if (sessionOptions == null)
            {
                throw new ArgumentNullException("sessionOptions");
            }
            if (client != null)
            {
                throw new InvalidOperationException("Session is already opened");
            }
            if (string.IsNullOrWhiteSpace(sessionOptions.HostName))
            {
                throw new ArgumentException("SessionOptions.HostName has to be set.");
            }
            if (string.IsNullOrWhiteSpace(sessionOptions.SshHostKeyFingerprint))
            {
                throw new ArgumentException("SessionOptions.SshHostKeyFingerprint has to be set.");
            }
            string expectedType;
            byte[] expectedHash;
            ParseFingerprint(sessionOptions.SshHostKeyFingerprint, out expectedType, out expectedHash);

            List<AuthenticationMethod> methods = new List<AuthenticationMethod>();
            if (!string.IsNullOrEmpty(sessionOptions.SshPrivateKeyPath))
            {
                methods.Add(new PrivateKeyAuthenticationMethod(sessionOptions.UserName, new PrivateKeyFile(sessionOptions.SshPrivateKeyPath)));
            }
            if (!string.IsNullOrEmpty(sessionOptions.Password))
            {
                methods.Add(new PasswordAuthenticationMethod(sessionOptions.UserName, sessionOptions.Password));
            }
            if (methods.Count == 0)
            {
                throw new ArgumentException("SessionOptions.Password or SessionOptions.SshPrivateKeyPath has to be set.");
            }

            int port = sessionOptions.PortNumber == 0 ? 22 : sessionOptions.PortNumber;
            ConnectionInfo connectionInfo = new ConnectionInfo(sessionOptions.HostName, port, sessionOptions.UserName, methods.ToArray());
            SftpClient sftp = new SftpClient(connectionInfo);

            string receivedKey = null;
            sftp.HostKeyReceived += (sender, e) =>
            {
                byte[] hash;
                using (SHA256 sha = SHA256.Create())
                {
                    hash = sha.ComputeHash(e.HostKey);
                }
                e.CanTrust = (expectedType == null || expectedType == e.HostKeyName) && hash.SequenceEqual(expectedHash);
                if (!e.CanTrust)
                {
                    receivedKey = e.HostKeyName + " " + Convert.ToBase64String(hash).TrimEnd('=');
                }
            };

            try
            {
                sftp.Connect();
            }
            catch (Exception ex)
            {
                sftp.Dispose();
                if (receivedKey != null)
                {
                    throw new SessionRemoteException("Host key of the server (" + receivedKey + ") does not match the configured SshHostKeyFingerprint.", ex);
                }
                throw new SessionRemoteException("Connection to " + sessionOptions.HostName + ":" + port + " failed: " + ex.Message, ex);
            }
            client = sftp;
        }

        /// <summary>
        /// Unlike WinSCP, this ignores the options argument, and its masks understand only "*" and
        /// "?". WinSCP also honours other mask syntax, such as character sets in brackets.
        /// Regex.Escape makes those match here only as literal text.
        /// </summary>
        public IEnumerable<RemoteFileInfo> EnumerateRemoteFiles(string path, string mask, EnumerationOptions options)
        {
            CheckOpened();
            Regex pattern = MaskToRegex(mask);
            return client.ListDirectory(path)
                .Where(f => f.IsRegularFile && pattern.IsMatch(f.Name))
                .Select(f => new RemoteFileInfo { Name = f.Name })
                .ToList();
        }

        /// <summary>Downloads one remote file; a local path ending with a separator is a folder.</summary>
        public TransferOperationResult GetFiles(string remotePath, string localPath)
        {
            // WinSCP's GetFiles also expands a wildcard in remotePath and takes a remove flag.
            // This stub fetches remotePath as one literal file and never removes it.
            CheckOpened();
            TransferOperationResult result = new TransferOperationResult();
            string target = localPath;
            if (localPath.EndsWith("/") || localPath.EndsWith("\\"))
            {
                target = Path.Combine(localPath, RemoteName(remotePath));
            }
            // Written under a temporary name first, so a failed transfer leaves no file behind.
            string partial = target + ".filepart";
            try
            {
                using (FileStream stream = File.Create(partial))
                {
                    client.DownloadFile(remotePath, stream);
                }
                if (File.Exists(target))
                {
                    File.Delete(target);
                }
                File.Move(partial, target);
            }
            catch (Exception ex)
            {
                if (File.Exists(partial))
                {
                    File.Delete(partial);
                }
                result.Failure = ex;
            }
            return result;
        }

        /// <summary>Uploads one local file; a remote path ending with "/" is a folder.</summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath)
        {
            CheckOpened();
            TransferOperationResult result = new TransferOperationResult();
            string target = remotePath.EndsWith("/") ? remotePath + Path.GetFileName(localPath) : remotePath;
            try
            {
                using (FileStream stream = File.OpenRead(localPath))
                {
                    client.UploadFile(stream, target, true);
                }
            }
            catch (Exception ex)
            {
                result.Failure = ex;
            }
            return result;
        }

        /// <summary>
        /// WinSCP's RemoveFiles accepts masks and returns a RemovalOperationResult that the caller
        /// checks. This stub deletes exactly one path, returns nothing and lets any SSH.NET error
        /// escape at once.
        /// </summary>
        public void RemoveFiles(string path)
        {
            CheckOpened();
            client.DeleteFile(path);
        }

        public void Dispose()
        {
            if (client != null)
            {
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
                client.Dispose();
                client = null;
            }
        }

        private void CheckOpened()
        {
            if (client == null)
            {
                throw new InvalidOperationException("Session is not opened");
            }
        }

        private static string RemoteName(string remotePath)
        {
            return remotePath.Substring(remotePath.LastIndexOf('/') + 1);
        }

        // File masks: "*" any run of characters, "?" one character, compared without regard to case.
        private static Regex MaskToRegex(string mask)
        {
            string body = Regex.Escape(string.IsNullOrEmpty(mask) ? "*" : mask).Replace("\\*", ".*").Replace("\\?", ".");
            return new Regex("^" + body + "$", RegexOptions.IgnoreCase);
        }

        // Accepted forms: "ssh-ed25519 255 <base64 SHA-256>", "ssh-ed25519 255 SHA256:<base64>",
        // "SHA256:<base64>" and a bare "<base64 SHA-256>" (padding optional).
        private static void ParseFingerprint(string fingerprint, out string keyType, out byte[] hash)
        {
            // WinSCP also accepts MD5 fingerprints and several fingerprints separated by
            // semicolons. Here only one SHA-256 value passes, and anything else throws before any
            // connection is tried.
            string[] parts = fingerprint.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            keyType = parts.Length == 3 ? parts[0] : null;
            if (parts.Length != 1 && parts.Length != 3)
            {
                throw new ArgumentException("SessionOptions.SshHostKeyFingerprint is not in a supported form: " + fingerprint);
            }
            string value = parts[parts.Length - 1];
            if (value.StartsWith("SHA256:"))
            {
                value = value.Substring("SHA256:".Length);
            }
            value = value.TrimEnd('=');
            value = value.PadRight(value.Length + (4 - value.Length % 4) % 4, '=');
            try
            {
                hash = Convert.FromBase64String(value);
            }
            catch (FormatException)
            {
                hash = null;
            }
            if (hash == null || hash.Length != 32)
            {
                throw new ArgumentException("SessionOptions.SshHostKeyFingerprint is not a SHA-256 fingerprint: " + fingerprint);
            }
        }
    }
}
