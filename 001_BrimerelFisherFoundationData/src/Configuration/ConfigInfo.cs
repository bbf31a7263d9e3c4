using System.Configuration;

namespace BrimerelFisher.Foundation.Configuration
{
    /// <summary>
    /// Settings read from the appSettings of the running program's configuration file.
    /// </summary>
    public static class ConfigInfo
    {
        /// <summary>
        /// The default folder of a sample's raw file; an empty string when not set.
        /// </summary>
        public static string DataPath
        {
            get { return ConfigurationManager.AppSettings["DataPath"] ?? string.Empty; }
        }

        /// <summary>
        /// True when the monitor's channel is registered without security; false when not set.
        /// </summary>
        public static bool TurnoffImpersonation
        {
            get
            {
                bool turnoff;
                return bool.TryParse(ConfigurationManager.AppSettings["TurnoffImpersonation"], out turnoff) && turnoff;
            }
        }
    }
}
