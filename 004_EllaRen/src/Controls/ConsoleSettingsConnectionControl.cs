/*
 * Loads and stores a connection settings page: the connection mode (disconnected, through a LAN
 * server, or direct), an optional listening port for remote connections, and proxy server details.
 * InitializeContent copies the shared configuration manager's values into the controls, and
 * SaveContent checks the controls, writes them back to that same configuration object and saves
 * it. Every check runs before any write, so a failed check leaves the configuration untouched.
 * Ports are read through ReadPort, which accepts only 1 to 65535.
 */
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Data.Enums;
using EllaRen.Common;

namespace EllaRen.Controls
{
    public partial class ConsoleSettingsConnectionControl : UserControl, IConsoleExplorerSubContent
    {
        public ConsoleSettingsConnectionControl()
        {
            // Builds the child controls; it must run before InitializeContent or SaveContent
            // touches any of them.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the page from the configuration: disconnected when offline is on, through the LAN
        /// for a LAN client, else direct; remote connections are allowed on a LAN host.
        /// </summary>
        public OperationResult InitializeContent()
        {
            var config = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;
            // A missing LAN configuration is read as a fresh LANConfig so the tests below need no
            // null checks; nothing is stored back here.
            var lan = config.LANConfiguration ?? new LANConfig();
            var proxy = config.ProxyConfiguration;

            c_DisconnectedRadio.Checked = config.OfflineEnabled;
            c_ConnectThroughLANRadio.Checked = !config.OfflineEnabled && lan.LANType == LanType.Client;
            // Direct is derived from the other two, so exactly one mode ends up checked. Example:
            // offline off and LANType Host gives disconnected false, LAN false, direct true.
            c_DirectConnectRadio.Checked = !c_DisconnectedRadio.Checked && !c_ConnectThroughLANRadio.Checked;
            if (lan.LANType == LanType.Client)
            {
                c_ConnectThroughLANAddressTxt.Text = lan.LANServerAddress;
                // A port of 0 or less shows an empty box rather than "0".
                c_ConnectThroughLANPortTxt.Text = lan.LANServerPort > 0 ? lan.LANServerPort.ToString() : "";
            }
            c_AllowRemoteConnectionsChk.Checked = lan.LANType == LanType.Host;
            // LANServerPort serves both the client and host cases, so it is shown here only for a
            // host.
            c_ListenForConnectionsOnPortTxt.Text = lan.LANType == LanType.Host && lan.LANServerPort > 0 ? lan.LANServerPort.ToString() : "";

            c_UseProxyServerChk.Checked = proxy.UseProxyServer;
            c_ProxyAddressTxt.Text = proxy.ProxyServerAddress;
            c_ProxyPortTxt.Text = proxy.ProxyServerPort > 0 ? proxy.ProxyServerPort.ToString() : "";
            c_ProxyUsernameTxt.Text = proxy.ProxyCredentials?.Username;
            // Both boxes get the stored password, so an untouched page passes the match check in
            // SaveContent.
            c_ProxyPasswordTxt.Text = c_ConfirmProxyPasswordTxt.Text = proxy.ProxyCredentials?.Password;

            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// Checks the page, then writes the LAN, offline and proxy settings and saves the
        /// configuration. A missing or bad address or port, or passwords that differ, are shown and
        /// give a failed result, saving nothing.
        /// </summary>
        public OperationResult SaveContent()
        {
            // Each port stays 0 unless its own check runs and is used only in the branch that
            // checked it.
            int lanPort = 0, listenPort = 0, proxyPort = 0;
            string error = null;
            // The checks stop at the first failure, so only one error is shown; the port is parsed
            // only when the address is not blank.
            if (c_ConnectThroughLANRadio.Checked && (string.IsNullOrWhiteSpace(c_ConnectThroughLANAddressTxt.Text) || !ReadPort(c_ConnectThroughLANPortTxt.Text, out lanPort)))
            {
                error = string.Format(LocalizationManager.localStrings.Error_PortOutOfRange, 1);
            }
            else if (c_AllowRemoteConnectionsChk.Checked && !ReadPort(c_ListenForConnectionsOnPortTxt.Text, out listenPort))
            {
                error = string.Format(LocalizationManager.localStrings.Error_PortOutOfRange, 1);
            }
            else if (c_UseProxyServerChk.Checked && (string.IsNullOrWhiteSpace(c_ProxyAddressTxt.Text) || !ReadPort(c_ProxyPortTxt.Text, out proxyPort)))
            {
                error = LocalizationManager.localStrings.Error_Admin_Settings_ProxyMissing;
            }
            else if (c_ProxyPasswordTxt.Text != c_ConfirmProxyPasswordTxt.Text)
            {
                error = LocalizationManager.localStrings.Error_Passwords_DontMatch;
            }
            if (error != null)
            {
                UI.TELBEZOCommonUIBusinessFunctionality.ShowMessageBox(error, "", UI.MessageBox.MessageTypes.ERROR, UI.MessageBox.MessageButtonOptions.OK, this);
                return OperationResult.CreateFailedResult(error);
            }

            var config = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;
            // A new LANConfig is attached when none exists so the values written below are kept.
            var lan = config.LANConfiguration ?? (config.LANConfiguration = new LANConfig());
            config.OfflineEnabled = c_DisconnectedRadio.Checked;
            // A LAN client wins over the remote connections box; with neither, the type becomes
            // StandAlone and the port is reset to 0.
            if (c_ConnectThroughLANRadio.Checked)
            {
                lan.LANType = LanType.Client;
                lan.LANServerAddress = c_ConnectThroughLANAddressTxt.Text.Trim();
                lan.LANServerPort = lanPort;
            }
            else if (c_AllowRemoteConnectionsChk.Checked)
            {
                lan.LANType = LanType.Host;
                lan.LANServerPort = listenPort;
            }
            else
            {
                lan.LANType = LanType.StandAlone;
                lan.LANServerPort = 0;
            }

            var proxy = config.ProxyConfiguration;
            proxy.UseProxyServer = c_UseProxyServerChk.Checked;
            // With the proxy off, the old address and port are kept so they reappear when it is
            // turned back on.
            proxy.ProxyServerAddress = c_UseProxyServerChk.Checked ? c_ProxyAddressTxt.Text.Trim() : proxy.ProxyServerAddress;
            proxy.ProxyServerPort = c_UseProxyServerChk.Checked ? proxyPort : proxy.ProxyServerPort;
            // An empty username clears the credentials, dropping any password typed.
            proxy.ProxyCredentials = string.IsNullOrEmpty(c_ProxyUsernameTxt.Text) ? null : new ProtectedCredentials(c_ProxyUsernameTxt.Text, c_ProxyPasswordTxt.Text);

            return TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
        }

        private static bool ReadPort(string text, out int port)
        {
            // Example: "8080" passes; "0", "70000" and "abc" fail, and a failed parse leaves port
            // at 0.
            return int.TryParse(text, out port) && port >= 1 && port <= 65535;
        }
    }
}
