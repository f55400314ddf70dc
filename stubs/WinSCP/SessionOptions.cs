// Stand-in for WinSCP's .NET assembly (WinSCPnet.dll), which no package registry serves.
// Written from the project's calls only (GetOrderDecision.cs, VerifiedInvoiceUpdate.cs and the
// JALRINEX.Common FileProcessorWinSCP helpers); the session hands on to SSH.NET's SftpClient.

namespace WinSCP
{
    public enum Protocol
    {
        Sftp
    }

    public enum EnumerationOptions
    {
        None
    }

    public sealed class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        /// <summary>0 means the protocol's default port (22 for SFTP).</summary>
        public int PortNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>Expected host key, "ssh-ed25519 255 &lt;base64 SHA-256&gt;" or "SHA256:&lt;base64&gt;"; required.</summary>
        public string SshHostKeyFingerprint { get; set; }
        public string SshPrivateKeyPath { get; set; }
    }
}
