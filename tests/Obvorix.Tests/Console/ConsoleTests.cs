/*
 * Runs the console program's own start-up and UI steps in the test process through reflection on
 * its Program type, and also launches the real executable under a virtual X display. Start
 * prepares the configuration, the registry value and ServersProcess. It then invokes Program's
 * private static steps in Main's order and subscribes Program's framework-event handler. Dispose
 * undoes each of these and puts back the registry value read at construction. Forms are driven by
 * OnForm timers, which act only while a message loop runs (Desktop, ShowDialog or the login). So
 * each OnForm is registered before the step that shows its form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using EllaRen;
using EllaRen.Controls;
using EllaRen.UI;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Obvorix.Tests.UI;
using Obvorix.UI.Controls.Forms;
using Obvorix.UI.Controls.PathwayControls;
using Xunit;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using static Obvorix.Tests.UI.UiTest;
using Timer = System.Windows.Forms.Timer;

namespace Obvorix.Tests.Console
{
    /// <summary>
    /// The console program (004, EllaRen.exe). Under Mono, Program.Main stops at its log line
    /// (WindowsIdentity.ImpersonationLevel); the steps after it are Program's own methods, called as
    /// Main calls them, in the console's folder (that of Obvorix.Common.dll, here the tests' folder)
    /// against the server stand-ins, with Program's handler on the framework events as Main sets it.
    /// </summary>
    public sealed class ConsoleTests : IDisposable
    {
        /// <summary>
        /// Program is looked up by name in the assembly that holds ConsoleDesktopFrm; Call, Get,
        /// Set and the handler all go through it.
        /// </summary>
        private static readonly Type Program = typeof(ConsoleDesktopFrm).Assembly.GetType("EllaRen.Program");
        private static readonly string Folder = ReflectionUtilities.GetCurrentExecutingDirectory();
        /// <summary>
        /// Start writes this configuration file through the settings, and Dispose deletes it.
        /// </summary>
        private readonly string _config = Path.Combine(Folder, "Data", TELBEZOFramework_ConfigFile);
        private readonly string _diagnostics = Path.Combine(Folder, "Diagnostics");
        /// <summary>
        /// The value is read when the instance is built (xUnit builds one per fact). Dispose can
        /// then restore it, or remove it if there was none.
        /// </summary>
        private readonly object _updateUrl = Registry.LocalMachine.OpenSubKey(RegistryUtilities.UpdateServiceKey)?.GetValue("Url");
        /// <summary>
        /// Binds Program's private static handler, so the test subscribes the same method Main
        /// does. If the signature stops matching the delegate, construction throws.
        /// </summary>
        private readonly TELBEZOFrameworkEventDelegate _handler = (TELBEZOFrameworkEventDelegate)Delegate.CreateDelegate(typeof(TELBEZOFrameworkEventDelegate),
            Program.GetMethod("Program_TELBEZOFrameworkGlobalEvent", BindingFlags.Static | BindingFlags.NonPublic));
        private readonly List<Timer> _timers = new List<Timer>();
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// The answer every framework message box gets. A fact sets it before showing a box that
        /// asks a question.
        /// </summary>
        private DialogResult _answer = DialogResult.OK;
        private ServersProcess _servers;
        private BusinessLogic.BusinessLogicTests.ConsoleAt _console;

        /// <summary>
        /// The console's configuration points at the stand-ins and the loopback test centre, its
        /// folder and the update service's URL are in the registry; then Main's steps: initialization
        /// (settings, font, impersonation, start-up diagnostics), the browser, the handler, the
        /// console API, the host.
        /// </summary>
        private TELBEZOApplicationSettings Start(Action<JObject> change = null)
        {
            // The optional change edits the JSON data ServersProcess serves before the console
            // reads it.
            _servers = new ServersProcess(change);
            _console = new BusinessLogic.BusinessLogicTests.ConsoleAt(Folder);
            var settings = TELBEZOApplicationSettings.Instance;
            settings.InitializeTELBEZOApplicationSettings(Folder);
            var configuration = settings.TELBEZOConfigurationManager;
            configuration.SystemConfiguration.ObvorixServerType = (int)ObvorixServerTypes.Production;
            // Only the Production entry is set, and the server type above is Production, so the
            // console API resolves to the portal URL of ServersProcess.
            configuration.ServerUrls["Production"] = new Dictionary<string, string> { ["ConsoleAPIUrl"] = _servers.Url("portal") };
            configuration.UpdateCurrentTestCenter(new TELBEZORole("Loopback Test Center", "90012606", "LTC01") { RoleID = 23 });
            settings.SaveConfigurationSettings();
            // Sign-in and program state are cleared so nothing from an earlier fact in the process
            // carries over.
            settings.AuthenticatedUser = null;
            ProgramManager.Reset();
            // The update service URL ends with a slash, so relative paths resolve beneath it.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + RegistryUtilities.UpdateServiceKey, "Url", _servers.Url("update") + "/");

            // Main's steps run in order. The browser is initialised only after
            // InitializationSucceeded is confirmed.
            Call("InitializeConsole");
            Assert.True(Get<bool>("InitializationSucceeded"));
            Call("InitializeBrowser");
            Assert.True(CefSharp.Cef.IsInitialized);
            // Subscribed after initialisation, as in Main; Dispose removes it, since the event is
            // static.
            TELBEZOFrameworkGlobalEvent += _handler;
            TELBEZOApplicationSettings.ConfigureConsoleAPI();
            ServerHost.Instance.Start();
            // Framework message boxes are answered with _answer (OK) and their texts kept.
            OnForm<EllaRen.UI.MessageBox>(box =>
            {
                _messages.Add(box.MessageText);
                box.DialogResult = _answer;
            });
            return settings;
        }

        public void Dispose()
        {
            // Timers go first, so no OnForm action fires while the rest is torn down.
            _timers.ForEach(timer => timer.Dispose());
            TELBEZOFrameworkGlobalEvent -= _handler;
            ServerHost.Instance.Dispose();
            _servers?.Dispose();
            _console?.Dispose();
            TELBEZOApplicationSettings.Instance.AuthenticatedUser = null;
            // Program's static MainFrm and PathwayLogout outlive the fact and are reset here.
            Set("MainFrm", null);
            Set("PathwayLogout", false);
            File.Delete(_config);
            // CreateSubKey opens the key or makes it. DeleteValue with false does not throw when
            // the value is absent.
            using (var key = Registry.LocalMachine.CreateSubKey(RegistryUtilities.UpdateServiceKey))
            {
                if (_updateUrl == null) key.DeleteValue("Url", false);
                else key.SetValue("Url", _updateUrl);
            }
            // The folder exists only when a fact built the diagnostics executable. Its running
            // instances are ended before the folder is removed.
            if (Directory.Exists(_diagnostics))
            {
                Call("KillDriverDiagnosticsInstances");
                Directory.Delete(_diagnostics, true);
            }
        }

        /// <summary>
        /// Call, Get and Set reach Program's private static members. A renamed member makes the
        /// lookup return null, and the call then throws a NullReferenceException.
        /// </summary>
        private static object Call(string method) => Program.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        private static T Get<T>(string property) => (T)Program.GetProperty(property, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        private static void Set(string property, object value) => Program.GetProperty(property, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

        /// <summary>
        /// Acts once on each form of the type that shows, from the message loop the test waits in (a
        /// timer of its own: Mono does not tick a timer again inside its own handler).
        /// </summary>
        private void OnForm<T>(Action<T> act) where T : Form
        {
            // seen.Add returns false for a form already handled, so act runs once for each form
            // instance, however many ticks find it.
            var seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread only inside a running message loop,
            // every 100 ms here.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot first, because act may close forms and change the
                // open-form list while it runs.
                foreach (var form in UiTest.OpenForms<T>().Where(form => form.Visible && seen.Add(form)).ToList())
                {
                    act(form);
                }
            };
            timer.Start();
            // Kept so Dispose can stop it; until then it keeps ticking for the rest of the fact.
            _timers.Add(timer);
        }

        /// <summary>
        /// The desktop as Main runs it for a centre administrator; act runs once it is shown.
        /// </summary>
        private DialogResult Desktop(Action<ConsoleDesktopFrm> act)
        {
            var desktop = new ConsoleDesktopFrm();
            // MainFrm and ApplicationMainForm are set as Main sets them, so Program's event
            // handler and the settings find this desktop.
            Set("MainFrm", desktop);
            TELBEZOApplicationSettings.Instance.ApplicationMainForm = desktop;
            OnForm(act);
            // Application.Run blocks until the desktop closes. Its DialogResult is None when the
            // desktop is closed directly, and a handler can set another value.
            Application.Run(desktop);
            return desktop.DialogResult;
        }

        [Fact]
        public void StartHostsTheRoutesAndTheLoginFormSignsInAListedUserToTheDesktop()
        {
            var settings = Start();
            using (var web = new WebClient())
            {
                // The status route reports the configured centre, so its customer ID must match
                // the one Start saved.
                Assert.Equal("90012606", (string)JObject.Parse(web.DownloadString(new Uri(ServerHost.ConsoleUri, "Console/UI/ConsoleStatus")))["currentTc"]["customerID"]);
                Assert.Equal("0", web.DownloadString(new Uri(ServerHost.ConsoleUri, "console/OfflineResultCount")));
                // An unknown driver path answers with the JSON literal null rather than an error
                // status.
                Assert.Equal("null", web.DownloadString(new Uri(ServerHost.ConsoleUri, "v1/Driver/Obvorix.Driver.BusinessLogic.exe/")));
            }

            OnForm<LoginFrm>(login =>
            {
                // The first click with empty fields gives the required-username message. The wrong
                // password gives the authentication failure, and the third attempt signs in.
                var arrow = Field<Control>(login, "c_LoginImg");
                Click(arrow);
                Field<TextBox>(login, "c_UsernameTxt").Text = "proctor";
                Field<TextBox>(login, "c_PasswordTxt").Text = "wrong";
                Click(arrow);
                Field<TextBox>(login, "c_PasswordTxt").Text = "Proctor#1";
                Click(arrow);
            });
            // The login form's actions run inside PerformUserLogin, which returns only after the
            // third, successful attempt.
            Assert.Equal(LoginResponseCodes.LoginSucceeded, (LoginResponseCodes)Call("PerformUserLogin"));
            var strings = LocalizationManager.localStrings;
            // _messages must hold exactly these two texts in this order, so any extra box fails
            // the fact.
            Assert.Equal(new[] { strings.Error_RequiredFieldUsername, strings.Error_AuthenticationFailed }, _messages);
            Assert.Equal("proctor", settings.AuthenticatedUser.UserCredentials.Username);

            var adminTiles = false;
            // Closed by the user: no result, which ends Main's loop.
            Assert.Equal(DialogResult.None, Desktop(desktop =>
            {
                // Read before Close, while the admin tiles panel is still in a shown form.
                adminTiles = Field<Control>(desktop, "c_AdminTilesPnl").Visible;
                desktop.Close();
            }));
            Assert.True(adminTiles);
        }
        [Fact]
        public void DesktopTilesOpenTheWizardTheWebWindowDiagnosticsAndSupport()
        {
            // The proctor is a test candidate too (role 1), so the home tiles (pathway) are on.
            var settings = Start(data => ((JArray)data["users"][0]["User"]["RoleInfo"]).Add(new JObject { ["RoleID"] = 1, ["CustomerID"] = "90012606", ["CustomerName"] = "Loopback Test Center" }));
            // Signed in directly, so the desktop opens without going through the login form.
            settings.AuthenticatedUser = SignIn("proctor", "Proctor#1");
            ProgramManager.Instance.UpdateProgramFromManifest();
            var diagnostics = Path.Combine(Directory.CreateDirectory(_diagnostics).FullName, "DriverDiagnostics.exe");
            // Builds an executable at the path the diagnostics page starts. The .log file it
            // leaves, read below, holds the arguments it received.
            Process.Start(new ProcessStartInfo("cc", $"-o \"{diagnostics}\" \"{Path.Combine(TestPaths.DataDir, "PreLoader", "StandIn.c")}\"") { UseShellExecute = false }).WaitForExit();

            var pages = new List<string>();
            OnForm<WebFrm>(web =>
            {
                // Each web window records the page it opened and closes, letting the desktop's
                // loop go on.
                pages.Add(web.ChromeBrowser.Address);
                web.Close();
            });
            var desktopShown = new List<bool>();
            OnForm<PathwayWizardFrm>(wizard =>
            {
                // Taken at the moment the wizard shows, to catch whether the desktop is hidden
                // behind it.
                desktopShown.Add(Get<ConsoleDesktopFrm>("MainFrm").Visible);
                wizard.Close();
            });
            Control diagnosticsPage = null;
            var result = Desktop(desktop =>
            {
                // The tiles are clicked in order, so the pages list order is inventory, then
                // support.
                Click(Field<Control>(desktop, "c_AdminInventoryTile"));
                // No configuration exam is installed, so the tile is off; its handler is what a
                // click runs when one is.
                Assert.False(Field<ModernUITile>(desktop, "c_AdminDiagnosticsTile").TileEnabled);
                // Calls the tile's private handler with OnClicked and a null second argument, as a
                // click on an enabled tile would.
                typeof(ConsoleDesktopFrm).GetMethod("c_AdminDiagnosticsTile_ModernUITileEvent", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(desktop, new object[] { ModernUITile.ModernUITileEventType.OnClicked, null });
                // The diagnostics page is the last table layout added to the content panel by the
                // handler above.
                diagnosticsPage = Field<Control>(desktop, "c_ContentPnl").Controls.OfType<TableLayoutPanel>().Last();
                Assert.Single(diagnosticsPage.Controls.OfType<TELBEZODiagnosticsControl>());
                // The page's link starts the diagnostics executable and closes the page; later it
                // is checked as not visible.
                Click(diagnosticsPage.Controls.OfType<TELBEZOPictureBoxLink>().Single());
                Click(Field<Control>(desktop, "c_AdminSupportTile"));
                // The home pathway tile opens the wizard. Its Close without a result ends the
                // desktop with Cancel.
                Click(Field<Control>(desktop, "c_HomePathwayTile"));
            });

            var portal = _servers.Url("portal");
            Assert.Equal(new[] { portal + "/OrgAdmin/Inventory.aspx", portal + "/Support/SupportCenter.aspx" }, pages);
            Assert.False(diagnosticsPage.Visible);
            // Started in Diagnostics with \Console; Mono's argument splitting drops the backslash.
            Assert.Equal("Console\n", File.ReadAllText(diagnostics + ".log"));
            // The desktop hides while the wizard is open and closes when it closes without a result.
            Assert.Equal(new[] { false }, desktopShown);
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void FrameworkEventsReachProgramForSettingsLanguageServiceStatusLogoutAndRelogin()
        {
            var settings = Start();
            settings.AuthenticatedUser = SignIn("proctor", "Proctor#1");
            var settingsPages = new List<Control>();
            // Cancel closes the dialog from inside Click on the settings icon, so the desktop's
            // action goes on afterwards.
            OnForm<Settings>(dialog =>
            {
                var page = dialog.Controls.OfType<ConsoleSettingsControl>().Single();
                settingsPages.AddRange(Field<Control>(page, "c_ContentPnl").Controls.Cast<Control>());
                Click(Field<Control>(page, "c_CancelBtn"));
            });
            double opacity = 0;
            string label = null, badge = null;
            var result = Desktop(desktop =>
            {
                // The shell's settings icon raises SettingsVisible with the desktop.
                Click(Field<Control>(desktop, "c_SettingsBox"));
                opacity = desktop.Opacity;

                var diagnosticsTile = Field<ModernUITile>(desktop, "c_AdminDiagnosticsTile");
                // The label is blanked first, so its text afterwards can only come from the
                // language event.
                diagnosticsTile.LabelCtrl.Text = "";
                RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.LanguageLocalization, desktop);
                label = diagnosticsTile.LabelCtrl.Text;

                var updatesTile = Field<ModernUITile>(desktop, "c_AdminUpdatesTile");
                // The badge is cleared first, so the count read below is what the service-status
                // event sets.
                updatesTile.SetNotification(ModernUITile.NotificationOptions.Off, ModernUITile.NotificationTypes.Info, "", "");
                RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.ShowServiceStatus);
                badge = Field<Control>(updatesTile, "c_NotificationLbl").Text;

                // LOGOUT is the last step; it closes the desktop with OK, which ends this Desktop
                // call.
                MenuItem(Field<Control>(desktop, "c_UserDropdown"), "LOGOUT").PerformClick();
            });

            Assert.IsType<ConsoleSettingsConnectionControl>(settingsPages.Single());
            Assert.Equal(1, opacity);
            Assert.Equal(LocalizationManager.localStrings.Tiles_Title_Diagnostics, label);
            // Three of the update service's packages are behind their available version.
            Assert.Equal("3", badge);
            // Logged out: the desktop closed with OK, the main loop goes back to the login.
            Assert.Equal(DialogResult.OK, result);
            Assert.Null(settings.AuthenticatedUser);
            // ApplicationState is compared through ToString, since its type is reached only
            // through reflection.
            Assert.Equal("Login", Get<object>("ApplicationState").ToString());
            Assert.True(Get<bool>("ContinueMainLoop"));

            RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.LeaveObvorixPathway);
            Assert.True(Get<bool>("PathwayLogout"));

            // A centre change sends this machine's settings to the update service and starts over.
            RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.TestCenterChanged);
            Assert.Equal("ReInit", Get<object>("ApplicationState").ToString());
            using (var web = new WebClient())
            {
                // This route on ServersProcess returns the settings the update service received;
                // LanConfig is among them.
                Assert.NotNull(JObject.Parse(web.DownloadString(_servers.Url("update") + "/_stub/update/settings"))["LanConfig"]);
            }
        }

        [Fact]
        public void DesktopSetsItsTilesWithoutALanConfigurationOrACurrentCentre()
        {
            // With no LAN configuration, then with no current centre, the desktop still sets its tiles (offline tile off).
            var settings = Start();
            settings.AuthenticatedUser = SignIn("proctor", "Proctor#1");
            var configuration = settings.TELBEZOConfigurationManager;
            var offlineTile = new List<bool>();
            Action<ConsoleDesktopFrm> look = desktop =>
            {
                offlineTile.Add(Field<ModernUITile>(desktop, "c_OfflineTile").TileEnabled);
                desktop.Close();
            };
            // Null LAN configuration first, then a LAN configuration but no current centre. Both
            // runs must still show the desktop with the offline tile off.
            configuration.LANConfiguration = null;
            Desktop(look);
            configuration.LANConfiguration = new LANConfig();
            configuration.CurrentTestCenter = null;
            Desktop(look);
            Assert.Equal(new[] { false, false }, offlineTile);
        }

        [Fact]
        public void LoginOfAnAdministratorOfAnotherCentreOpensTheOrganisationChooserAndTakesTheCentreChosen()
        {
            var settings = Start();
            // The proctor is not an administrator of this saved centre, so login must ask which
            // centre to take.
            settings.TELBEZOConfigurationManager.UpdateCurrentTestCenter(new TELBEZORole("Other Centre", "90099999", "OC99") { RoleID = 23 });
            OnForm<LoginFrm>(login =>
            {
                Field<TextBox>(login, "c_UsernameTxt").Text = "proctor";
                Field<TextBox>(login, "c_PasswordTxt").Text = "Proctor#1";
                Click(Field<Control>(login, "c_LoginImg"));
            });
            var shown = new List<string>();
            OnForm<ControlHostFrm>(host =>
            {
                var chooser = host.Controls.OfType<SelectCurrentTELBEZOOrg>().Single();
                var centres = Field<ListBox>(chooser, "c_CentersLst");
                // The chooser lists the proctor's own centre only, which the single expected ID
                // confirms.
                shown.AddRange(centres.Items.Cast<TELBEZORole>().Select(centre => centre.CustomerID));
                centres.SelectedIndex = 0;
                Click(Field<Control>(chooser, "c_OkBtn"));
            });

            Assert.Equal(LoginResponseCodes.LoginSucceeded, (LoginResponseCodes)Call("PerformUserLogin"));
            Assert.Equal(new[] { "90012606" }, shown);
            Assert.Equal("proctor", settings.AuthenticatedUser.UserCredentials.Username);
            // Re-reading the settings from disk shows that the chosen centre was saved, not only
            // held in memory.
            settings.InitializeTELBEZOApplicationSettings(Folder);
            Assert.Equal("90012606", settings.TELBEZOConfigurationManager.CurrentTestCenter.CustomerID);
        }

        [Fact]
        public void ConnectionPageRefusesAProxyWithoutAddressAndSavesTheLanServer()
        {
            var settings = Start();
            var stillOpen = new List<bool>();
            OnForm<Settings>(dialog =>
            {
                var host = dialog.Controls.OfType<ConsoleSettingsControl>().Single();
                var page = Field<Control>(host, "c_ContentPnl").Controls.OfType<ConsoleSettingsConnectionControl>().Single();
                // A proxy ticked with no address makes OK refuse with a message and leave the
                // dialog open; the second OK passes.
                Field<CheckBox>(page, "c_UseProxyServerChk").Checked = true;
                Click(Field<Control>(host, "c_OkBtn"));
                stillOpen.Add(dialog.Visible);
                Field<CheckBox>(page, "c_UseProxyServerChk").Checked = false;
                Field<RadioButton>(page, "c_ConnectThroughLANRadio").Checked = true;
                Field<TextBox>(page, "c_ConnectThroughLANAddressTxt").Text = "127.0.0.1";
                Field<TextBox>(page, "c_ConnectThroughLANPortTxt").Text = "8782";
                Click(Field<Control>(host, "c_OkBtn"));
            });
            // ShowDialog runs the loop the OnForm action runs in; the change flags are read after
            // it returns.
            var settingsDialog = new Settings();
            settingsDialog.ShowDialog();

            Assert.Equal(new[] { LocalizationManager.localStrings.Error_Admin_Settings_ProxyMissing }, _messages);
            Assert.Equal(new[] { true }, stillOpen);
            Assert.True(settingsDialog.LANSettingsChanged);
            Assert.False(settingsDialog.UserSettingsChanged || settingsDialog.UpdateSettingsChanged || settingsDialog.LanguageChanged);
            // The LAN values are checked after re-reading the saved configuration, so they must
            // have reached the file.
            settings.InitializeTELBEZOApplicationSettings(Folder);
            var lan = settings.TELBEZOConfigurationManager.LANConfiguration;
            Assert.Equal((LanType.Client, "127.0.0.1", 8782), (lan.LANType.Value, lan.LANServerAddress, lan.LANServerPort));
        }

        [Fact]
        public void OpeningTheConnectionPageAgainLeavesOnePageInTheSettings()
        {
            // The connection page opened again (saving the first) replaces the first one in the content panel.
            Start();
            // Yes answers the save-changes prompt that reopening the connection page raises.
            _answer = DialogResult.Yes;
            var pages = new List<Control>();
            OnForm<Settings>(dialog =>
            {
                var host = dialog.Controls.OfType<ConsoleSettingsControl>().Single();
                // Clicking the connection label while its page is open prompts to save and
                // replaces the page, leaving one control in the panel.
                Click(Field<Control>(host, "c_ConnectionLbl"));
                pages.AddRange(Field<Control>(host, "c_ContentPnl").Controls.Cast<Control>());
                Click(Field<Control>(host, "c_CancelBtn"));
            });
            new Settings().ShowDialog();

            Assert.Equal(new[] { LocalizationManager.localStrings.General_Save_PromptSaveChanges }, _messages);
            Assert.IsType<ConsoleSettingsConnectionControl>(Assert.Single(pages));
        }

        /// <summary>
        /// EllaRen.exe as the README starts it: laid out by its layout.sh (with a registry of its
        /// own) and run under an Xvfb of its own; once its log names the start and its "EllaRen"
        /// message box is up (or after 30 s each) the names of the open windows are taken and the
        /// program is ended. Returns the log and them.
        /// </summary>
        private static (string Log, string Windows) RunEllaRen(string arguments)
        {
            string root = NewTempDir(), folder = Path.Combine(root, "console"), log = Path.Combine(folder, "Logs", "Compass.log");
            // layout.sh is found four folders up from the test output, in the 004_EllaRen folder.
            string layout = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "004_EllaRen", "layout.sh"));
            // The script lays out the program, starts it in the background and waits up to 60 ×
            // 0.5 s for "Started" in the log. It then waits up to as long again for a window named
            // EllaRen, lists the windows and kills the background process ($!).
            string script = $"bash '{layout}' '{folder}' >/dev/null && cd '{folder}' && {{ mono EllaRen.exe {arguments} & }} && " +
                $"for i in $(seq 60); do grep -qs Started '{log}' && break; sleep 0.5; done; " +
                $"for i in $(seq 60); do xwininfo -root -tree | grep -q '.EllaRen.:' && break; sleep 0.5; done; sleep 1; xwininfo -root -tree; kill $!";
            // xvfb-run -a picks a free display, and "-ac" is passed to the X server so clients
            // connect without access control.
            var run = new ProcessStartInfo("xvfb-run", $"-a -s \"-ac\" bash -c \"{script}\"") { UseShellExecute = false, RedirectStandardOutput = true };
            // MONO_REGISTRY_PATH gives the run its own registry folder under root, so the
            // machine's registry stays as it was.
            run.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
            try
            {
                using (var process = Process.Start(run))
                {
                    // Output is read to the end before WaitForExit, so a full pipe cannot stall
                    // the child while the test waits.
                    string windows = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return (File.ReadAllText(log), windows);
                }
            }
            finally
            {
                // The whole temp tree is removed even when the run fails; the log has been read by
                // then.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void EllaRenShowsItsSplashAndLogsItsStartThenStopsAtTheImpersonationLevel()
        {
            var (log, windows) = RunEllaRen("");
            Assert.Contains("EllaRen.Program.Main - Console v", log);
            // Main's next log line reads WindowsIdentity.ImpersonationLevel, which Mono lacks; the
            // exception goes to NotifyExceptionAndRestartApplication, which asks the user.
            Assert.DoesNotContain("impersonation level", log);
            // The splash window title; ServiceInstallModeStartsWithoutTheSplash expects it absent
            // in service mode.
            Assert.Contains("\"Obvorix Console 8\"", windows);
            Assert.Contains("\"EllaRen\"", windows);
        }

        [Fact]
        public void ServiceInstallModeStartsWithoutTheSplash()
        {
            // Same run with the service install argument; the log still names the start and the
            // EllaRen box still appears.
            var (log, windows) = RunEllaRen("InstallMode=Service");
            Assert.Contains("EllaRen.Program.Main - Console v", log);
            Assert.DoesNotContain("\"Obvorix Console 8\"", windows);
            Assert.Contains("\"EllaRen\"", windows);
        }
    }
}
