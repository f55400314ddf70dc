// Stand-in for WinSCP's .NET assembly (WinSCPnet.dll), which no package registry serves.
// Written from the project's calls only: callers read RemoteFileInfo.Name.

namespace WinSCP
{
    public sealed class RemoteFileInfo
    {
        public string Name { get; internal set; }
    }
}
