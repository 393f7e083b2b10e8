using System.Configuration;

namespace ClassComponents
{
    /// <summary>
    /// Reads the application's settings (Web.config appSettings).
    /// </summary>
    public class SettingsTool
    {
        public static string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
