/*
 * Parses the command line into static fields that the whole process shares. Parse first resets
 * every field. It then walks the arguments: OptionName strips the prefix and lower-cases the name,
 * SetFlag takes options that have no value, and SetValue takes the next argument for the rest.
 * Program.Main copies the string fields onto an ActivationHelper, while Show reads Silent straight
 * from here, so Parse has to run before either.
 */
namespace ActivationTool
{
    internal enum ToolMode { Activation, Reactivation }

    internal static class CommandlineArgs
    {
        internal static string ActivationKey;
        internal static string EncryptedKey;
        internal static string LicensePath;
        internal static string KeyPath;
        internal static string ProductClass;
        internal static string Version;
        internal static string HostFingerprint;
        internal static string HostID;
        /// <summary>
        /// Stays null when /fpversion is absent; the tests show the version is then derived from
        /// the product class and version.
        /// </summary>
        internal static int? FingerprintVersion;
        internal static bool NoKeyFile;
        internal static bool Overwrite;
        internal static bool Silent;
        internal static bool ShowHelp;
        /// <summary>
        /// The field has the same name as its enum type, yet ToolMode.Activation below still names
        /// the enum member, because C# resolves a member whose type has the same name either way.
        /// </summary>
        internal static ToolMode ToolMode;

        /// <summary>
        /// Options are case-insensitive and written /name, -name or --name. Returns false on an
        /// unknown option or an option without its value; the rest is still read, so that
        /// /silent counts wherever it stands.
        /// </summary>
        internal static bool Parse(string[] args)
        {
            // The reset is what lets a second Parse ignore the first one's options, as the tests
            // check.
            ActivationKey = EncryptedKey = LicensePath = KeyPath = null;
            ProductClass = Version = HostFingerprint = HostID = null;
            FingerprintVersion = null;
            NoKeyFile = Overwrite = Silent = ShowHelp = false;
            ToolMode = ToolMode.Activation;

            bool bValid = true;
            for (int i = 0; i < args.Length; i++)
            {
                // An argument without a prefix gives null, which matches no case in either switch.
                // For "key k", "key" fails and so does "k" after it, and Parse returns false.
                string name = OptionName(args[i]);
                if (SetFlag(name))
                    continue;
                // The next argument is taken as the value even if it looks like an option:
                // "/licpath /silent" sets LicensePath to "/silent". When SetValue refuses, i is
                // not advanced, so the next argument is read again as an option of its own.
                if (i + 1 < args.Length && SetValue(name, args[i + 1]))
                    i++;
                else
                    bValid = false;
            }
            return bValid;
        }

        static string OptionName(string arg)
        {
            // "--" must be tried before "-", or "--key" would give "-key" and match nothing.
            foreach (string prefix in new string[] { "--", "-", "/" })
            {
                if (arg.StartsWith(prefix))
                    return arg.Substring(prefix.Length).ToLowerInvariant();
            }
            return null;
        }

        static bool SetFlag(string name)
        {
            switch (name)
            {
                case "?": ShowHelp = true; return true;
                case "nokeyfile": NoKeyFile = true; return true;
                case "overwrite": Overwrite = true; return true;
                case "silent": Silent = true; return true;
                case "reactivate": ToolMode = ToolMode.Reactivation; return true;
                default: return false;
            }
        }

        static bool SetValue(string name, string value)
        {
            switch (name)
            {
                case "key": ActivationKey = value; return true;
                case "encryptedkey": EncryptedKey = value; return true;
                case "licpath": LicensePath = value; return true;
                case "keypath": KeyPath = value; return true;
                case "productclass": ProductClass = value; return true;
                case "version": Version = value; return true;
                case "fingerprint": HostFingerprint = value; return true;
                case "hostid": HostID = value; return true;
                // Any int is accepted here, 3 included; only text that is not an int fails. For
                // "/fpversion x", the "x" is then read as an unprefixed option, which fails too.
                case "fpversion":
                    int version;
                    if (!int.TryParse(value, out version))
                        return false;
                    FingerprintVersion = version;
                    return true;
                default: return false;
            }
        }
    }
}
