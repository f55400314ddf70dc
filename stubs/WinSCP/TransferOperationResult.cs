// Stand-in for WinSCP's .NET assembly (WinSCPnet.dll), which no package registry serves.
// Written from the project's calls only: the FileProcessorWinSCP helpers call Check() on the
// result of GetFiles/PutFiles, which throws when the transfer failed.

using System;

namespace WinSCP
{
    public sealed class TransferOperationResult
    {
        internal Exception Failure { get; set; }

        public bool IsSuccess
        {
            get { return Failure == null; }
        }

        public void Check()
        {
            if (Failure != null)
            {
                throw new SessionRemoteException(Failure.Message, Failure);
            }
        }
    }

    public class SessionRemoteException : Exception
    {
        public SessionRemoteException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
