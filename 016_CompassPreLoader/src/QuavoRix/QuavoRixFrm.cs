/*
 * Runs as a hidden launcher whose Load handler does all the work. It reads the application
 * settings and impersonation credentials, starts Compass.exe from the executable's directory by
 * the first path that applies, and closes itself so that Application.Run in Program returns. An
 * already elevated process starts it directly, and a token holding the Administrators group SID
 * tries a UAC runas prompt. A /LAUNCH2 copy, or a run with missing credentials, uses ShellExecute.
 * Otherwise RelaunchPreLoader starts a new pre-loader with /LAUNCH2, which then takes the
 * ShellExecute path.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Windows;
using Obvorix.Data;
using log4net;

namespace QuavoRix
{
    public partial class QuavoRixFrm : Form
    {
        /// <summary>
        /// Logs under Program's logger name, so the form and the entry point write through one
        /// logger.
        /// </summary>
        static readonly ILog Log = LogManager.GetLogger(typeof(CompassPreLoader.Program));
        string InitialDirectory { get; set; }
        /// <summary>
        /// Stays null until Load reads it; a null value or an empty Username sends Load to the
        /// plain ShellExecute path rather than a relaunch.
        /// </summary>
        private Obvorix.Data.ProtectedCredentials _impersonationCredentials;
        private bool _isAdmin { get; }
        public QuavoRixFrm(bool isAdmin)
        {
            InitializeComponent();
            this.Visible = false;
            this._impersonationCredentials = null;
            this._isAdmin = isAdmin;
        }

        private void QuavoRixFrm_Load(object sender, System.EventArgs e)
        {

            InitialDirectory = ReflectionUtilities.GetCurrentExecutingDirectory();

            Log.Debug("Console Pre-Loader started from " + InitialDirectory);
            Log.Debug("Pre-Loader reading in console applications");

            try
            {
                // If the settings cannot be read, nothing is launched: the error is shown, the
                // form closes and Load returns.
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(RegistryUtilities.ConsoleUninstallLocation, true);
            }
            catch (System.Exception ex)
            {
                Log.Error(string.Format("Console Pre-Loader was unable to read the current Console configuration. {0}", ex), ex);
                MessageBox.Show(string.Format("A critical error has occurred ({0}).  Please contact Contoso Technical Support for assistance.", "Unable to load the Application Configuration Settings"));
                this.Close();
                return;
            }

            this._impersonationCredentials = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager
                ?.GetImpersonationCredentials();

            Log.Debug("Pre-Loader was able to find the following impersonation credentials:\r\n" +
                          " Domain: " + this._impersonationCredentials?.Domain + "\r\n" +
                          " UserName: " + this._impersonationCredentials?.Username);

            var fileToLaunch = InputOutputOperations.CombinePaths(InitialDirectory, "Compass.exe");

            if (this._isAdmin)
            {
                Log.Info("Launching already with admin");
                // With UseShellExecute false the file starts directly under this process's token,
                // which is already elevated here.
                Process.Start(new ProcessStartInfo(fileToLaunch)
                {
                    RedirectStandardError = false,
                    RedirectStandardOutput = false,
                    UseShellExecute = false,
                    CreateNoWindow = false
                });
                this.Close();
                return;
            }

            // Reached only when the constructor flag was false; IsAdmin searches claims instead of
            // calling IsInRole, so a group member whose token is not elevated gets the runas
            // prompt here.
            if (IsAdmin())
            {
                try
                {
                    Log.Info("Attempting to show UAC to elevate to Admin");
                    // Declining the UAC prompt makes Process.Start throw; the catch logs it and
                    // Load continues to the non-elevated paths below.
                    Process.Start(new ProcessStartInfo(fileToLaunch)
                    {
                        UseShellExecute = true,
                        Verb = "runas"
                    });

                    this.Close();
                    return;
                }
                catch (System.Exception ex)
                {
                    Log.Error(string.Format("Compass failed to launch running as admin. Execute Failure Code: {0}", ex), ex);
                }
            }

            // Unlike Program's checks, this match is case-sensitive and finds /LAUNCH2 anywhere in
            // the command line; a relaunched copy lands here, so it never relaunches again.
            if (System.Environment.CommandLine.Contains("/LAUNCH2") || this._impersonationCredentials == null || string.IsNullOrEmpty(this._impersonationCredentials.Username))
            {
                try
                {
                    Log.Info("Shell Execute");
                    ProcessUtilities.ShellExecute(fileToLaunch, "", ProcessUtilities.ShowCommands.SW_NORMAL);
                }
                catch (System.Exception ex)
                {
                    Log.Error(string.Format("Compass failed to launch. Execute Failure Code: {0}", ex), ex);
                    MessageBox.Show(Obvorix.Common.LocalizationManager.localStrings.Error_Preloader_Launch_Console);
                    // Rethrowing after the message lets the exception leave the Load handler
                    // without closing the form.
                    throw;
                }
                this.Close();
            }
            else if (!RelaunchPreLoader())
            {
                Log.Error("Compass did not launch.  Check the provided administrative credentials by running Console directly.");
                MessageBox.Show("Failed to initiate the Compass Pre-Loader.  Please contact Customer Services");
                this.Close();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Returns true when the process-start result is neither null nor failed; a false result
        /// makes Load show the failure message and close.
        /// </summary>
        private bool RelaunchPreLoader()
        {
            if (this._impersonationCredentials != null && this._impersonationCredentials.SecureUsername != null && this._impersonationCredentials.SecurePassword != null)
            {
                Log.Info("Restarting the PreLoader using impersonation credentials");
                // The logon username, password and domain start a new pre-loader in
                // InitialDirectory, and its /LAUNCH2 flag makes Program skip first-launch work and
                // sends its form straight to ShellExecute.
                return !OperationResult.IsResultNullOrFailed(ProcessUtilities.CreateProcessWithLogon("CompassPreLoader.exe /LAUNCH2 ", this.InitialDirectory,
                this._impersonationCredentials.SecureUsername, this._impersonationCredentials.SecurePassword,
                this._impersonationCredentials.Domain));
            }
            Log.Info("Restarting the PreLoader by itself");
            // Without both a secure username and a secure password, the copy starts under the
            // current user instead.
            return !OperationResult.IsResultNullOrFailed(ProcessUtilities.ShellExecute(InputOutputOperations.CombinePaths(this.InitialDirectory, "CompassPreLoader.exe"), "/LAUNCH2"));
        }

        static bool IsAdmin()
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            // This matches any claim, whatever bridator type, whose value contains the built-in
            // Administrators group SID.
            var claims = new List<Claim>(principal.UserClaims).Find(p => p.Value.Contains(@"S-1-5-32-544"));
            return claims != null;
        }

    }
}
