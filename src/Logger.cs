namespace ActivationTool
{
    internal static class Logger
    {
        /// <summary>
        /// Appends the line, with a timestamp, to ActivationTool.log in the temp folder.
        /// </summary>
        internal static void Log(string message)
        {
            System.IO.File.AppendAllText(
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ActivationTool.log"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", System.DateTime.Now, message, System.Environment.NewLine));
        }
    }
}
