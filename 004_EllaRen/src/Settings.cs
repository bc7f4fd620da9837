using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obvorix.BusinessLogic;
using EllaRen.Common;
using EllaRen.Controls;
using EllaRen.UI;

namespace EllaRen
{
    /// <summary>
    /// The settings dialog the console opens on ShowSettings: it hosts ConsoleSettingsControl and
    /// closes when the page asks to. After it closes, the flags tell which settings differ from
    /// those it opened with: the language, the LAN and offline settings, the proxy (this user's
    /// connection) and the update schedule.
    /// </summary>
    public class Settings : ModernUIModalPopupFrm
    {
        private readonly string _language;
        private readonly string _lanSettings;
        private readonly string _userSettings;
        private readonly string _updateSettings;

        public bool LanguageChanged => _language != Language();
        public bool LANSettingsChanged => _lanSettings != LanSettings();
        public bool UserSettingsChanged => _userSettings != UserSettings();
        public bool UpdateSettingsChanged => _updateSettings != UpdateSettings();

        public Settings()
        {
            _language = Language();
            _lanSettings = LanSettings();
            _userSettings = UserSettings();
            _updateSettings = UpdateSettings();

            Text = Obvorix.Common.LocalizationManager.localStrings.Label_Settings_Connection_Title;
            ClientSize = new Size(800, 700);
            var content = new ConsoleSettingsControl { Dock = DockStyle.Fill };
            content.OnClose += page => Close();
            content.OnLocalizationNeeded += page => TELBEZOControlLocalizationManager.ControlLocalize((Control)page);
            Controls.Add(content);
        }

        private static Obvorix.Common.ConfigManager Config => TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;

        private static string Language() => Config.SystemConfiguration?.TELBEZOLanguageCode;

        private static string LanSettings() => JsonConvert.SerializeObject(new { Config.LANConfiguration, Config.OfflineEnabled });

        private static string UserSettings()
        {
            var proxy = Config.ProxyConfiguration;
            return JsonConvert.SerializeObject(new { proxy.UseProxyServer, proxy.ProxyServerAddress, proxy.ProxyServerPort, proxy.ProxyCredentials?.Username, proxy.ProxyCredentials?.Password });
        }

        private static string UpdateSettings() => JsonConvert.SerializeObject(Config.SchedulingConfig);
    }
}
