namespace ActivationTool
{
    internal static class MachineInfo1
    {
        /// <summary>
        /// The MAC address of the first network interface that is up, not loopback, and has a
        /// 6-byte address, as six hex pairs joined by '-'.
        /// </summary>
        internal static string HostID
        {
            get
            {
                foreach (System.Net.NetworkInformation.NetworkInterface nic in
                    System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                    if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                        nic.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback &&
                        mac.Length == 6)
                        return System.BitConverter.ToString(mac);
                }
                return null;
            }
        }

        internal static string HostFingerprint
        {
            get { return Hash(System.Environment.MachineName, HostID); }
        }

        /// <summary>
        /// The upper-case hex SHA-1 of the given machine data.
        /// </summary>
        internal static string Hash(params object[] data)
        {
            using (System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(string.Join("|", data)));
                return System.BitConverter.ToString(hash).Replace("-", "");
            }
        }
    }
}
