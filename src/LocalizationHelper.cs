namespace ActivationTool
{
    internal static class LocalizationHelper
    {
        /// <summary>
        /// The UI culture the tool runs in; the activation service gets its name.
        /// </summary>
        internal static System.Globalization.CultureInfo CultureInfo
        {
            get { return System.Globalization.CultureInfo.CurrentUICulture; }
        }
    }
}
