/*
 * Gives the version 2 identity: the same host ID as version 1, but a fingerprint that also hashes
 * processor count and OS platform.
 */
namespace ActivationTool
{
    internal static class MachineInfo2
    {
        internal static string HostID
        {
            get { return MachineInfo1.HostID; }
        }

        internal static string HostFingerprint
        {
            get
            {
                return MachineInfo1.Hash(System.Environment.MachineName, HostID,
                    System.Environment.ProcessorCount, System.Environment.OSVersion.Platform);
            }
        }
    }
}
