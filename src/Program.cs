/*
 * Runs the tool once and turns the outcome into an exit code and, unless /silent, a dialog. After
 * parsing, help is shown for /? or bad options; otherwise the options go onto an ActivationHelper
 * and Activate runs. A reactivation given only a plain key first asks the service for that key's
 * product class and versions, so the newer protocol can be used.
 */
namespace ActivationTool
{
    internal static class Program
    {
        [System.STAThread]
        internal static int Main(string[] args)
        {
            bool bParsed = CommandlineArgs.Parse(args);
            if (!bParsed || CommandlineArgs.ShowHelp)
            {
                Show(Properties.Resources.HELP_ACTIVATION_FULL, Properties.Resources.CAPTION_HELP_ACTIVATION_FULL,
                    System.Windows.Forms.MessageBoxIcon.Information);
                // Bad options also show the usage, but they exit with 1; /? alone exits with 0.
                return bParsed ? 0 : 1;
            }

            ActivationHelper helper = new ActivationHelper();
            helper.ActivationKey = CommandlineArgs.ActivationKey;
            helper.EncryptedKey = CommandlineArgs.EncryptedKey;
            helper.LicensePath = CommandlineArgs.LicensePath;
            helper.KeyPath = CommandlineArgs.KeyPath;
            helper.ProductClass = CommandlineArgs.ProductClass;
            helper.Version = CommandlineArgs.Version;
            helper.HostFingerprint = CommandlineArgs.HostFingerprint;
            helper.HostID = CommandlineArgs.HostID;

            // Stays false while the key lookup runs, so a lookup failure is logged by the catch
            // below; the tests expect the lookup request in the last log line.
            bool bLogged = false;
            try
            {
                // Reactivation with a plain key: the key's product class and newest version
                // choose Activate2. Without them the old protocol (Activate) is used.
                if (CommandlineArgs.ToolMode == ToolMode.Reactivation &&
                    string.IsNullOrEmpty(helper.EncryptedKey) && !string.IsNullOrEmpty(helper.ActivationKey) &&
                    string.IsNullOrEmpty(helper.ProductClass) && string.IsNullOrEmpty(helper.Version))
                {
                    ActivationService.KeyClassAndVersions info = ActivationHelper.QueryKeyInfo(helper.ActivationKey);
                    if (info != null && info.Versions != null && info.Versions.Length > 0)
                    {
                        helper.ProductClass = info.ProductClass;
                        // Versions are ordered as System.Version, not as text, so "10.0" comes
                        // after "9.1". A string that System.Version can't parse, such as "9",
                        // throws into the catch.
                        helper.Version = System.Linq.Enumerable.Last(
                            System.Linq.Enumerable.OrderBy(info.Versions, v => new System.Version(v)));
                    }
                }

                // Activate logs its own failures.
                bLogged = true;
                helper.Activate();
            }
            catch (System.Exception ex)
            {
                // Only the exception's message goes into the text; the same line is logged and
                // shown.
                string message = string.Format(Properties.Resources.ERR_ACTIVATION_FAILED, ex.Message);
                if (!bLogged)
                    Logger.Log(message);
                Show(message, Properties.Resources.CAPTION_ACTIVATION_ERROR, System.Windows.Forms.MessageBoxIcon.Error);
                return 1;
            }

            // Reached only when Activate returned without throwing.
            Show(helper.SuccessMessage, Properties.Resources.CAPTION_ACTIVATION_SUCCESS,
                System.Windows.Forms.MessageBoxIcon.Information);
            return 0;
        }

        /// <summary>
        /// With /silent no dialog is shown: the result is the log line and the exit code.
        /// </summary>
        static void Show(string text, string caption, System.Windows.Forms.MessageBoxIcon icon)
        {
            if (!CommandlineArgs.Silent)
                System.Windows.Forms.MessageBox.Show(text, caption, System.Windows.Forms.MessageBoxButtons.OK, icon);
        }
    }
}
