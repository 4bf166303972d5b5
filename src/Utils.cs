namespace ActivationTool
{
    internal static class Utils
    {
        internal static ActivationService.ActivationServiceClient InstantiateActivationClient()
        {
            // The endpoint comes from the application's config file.
            return new ActivationService.ActivationServiceClient();
        }

        /// <summary>
        /// A host ID is a MAC address: six pairs of hex digits separated by ':' or '-'.
        /// </summary>
        internal static bool IsValidHostId(string hostId)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(hostId, @"^[0-9A-Fa-f]{2}([:-][0-9A-Fa-f]{2}){5}\z");
        }

        /// <summary>
        /// Runs in the cleanup after an error, so a file that can't be deleted is logged, not thrown.
        /// </summary>
        internal static void SafeDeleteFile(string path)
        {
            try
            {
                System.IO.File.Delete(path);
            }
            catch (System.Exception ex)
            {
                Logger.Log(string.Format(Properties.Resources.ERR_DELETE_FAILED, path, ex.Message));
            }
        }
    }
}
