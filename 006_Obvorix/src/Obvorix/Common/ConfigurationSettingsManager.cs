/*
 * Reads appSettings values from the application configuration, turning missing keys into an empty
 * string or into a default the caller supplies.
 */
using System.Configuration;

namespace Obvorix.Common
{
    public class ConfigurationSettingsManager
    {
        public static string GetAppSetting(string Key)
        {
            if (ConfigurationManager.AppSettings[Key] != null) return ConfigurationManager.AppSettings[Key];
            else return "";
        }

        public static string GetAppSetting(string Key, string DefaultValue)
        {
            string str = GetAppSetting(Key);
            // A missing setting and an empty one both fall back to DefaultValue.
            if (string.IsNullOrEmpty(str)) return DefaultValue;
            else return str;
        }
    }
}
