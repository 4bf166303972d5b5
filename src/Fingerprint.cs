namespace ActivationTool
{
    internal static class Fingerprint
    {
        /// <summary>
        /// A fingerprint is the hex SHA-1 that MachineInfo1 and MachineInfo2 produce: 40 hex digits.
        /// </summary>
        internal static bool IsValidFingerprint(string fingerprint)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(fingerprint, @"^[0-9A-Fa-f]{40}\z");
        }

        /// <summary>
        /// SERVER before 8.2 takes the version 1 fingerprint; everything else version 2.
        /// </summary>
        internal static int GetFingerprintVersion(string productClass, System.Version version)
        {
            return (productClass == "SERVER" && version < new System.Version(8, 2)) ? 1 : 2;
        }
    }
}
