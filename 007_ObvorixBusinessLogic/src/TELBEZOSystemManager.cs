/*
 * Runs the console's startup checks, decides whether a user may log in, and builds the localized
 * labels for the update console. TELBEZOSystemManager is reached only through its static Instance.
 * Startup checks folder rights first, then clears drivers, tries to unlock the desktop through the
 * lockdown service, and returns the machine pre-run check. The login decision reads the current
 * test center from the application configuration and returns a success or failed OperationResult
 * whose ResultCode tells the caller which case applied. ConfigUpdateInstructions fills its label
 * dictionary once, when it is constructed.
 */
using Obvorix.Common;
using Common;
using System;
using System.Collections.Generic;
using Obvorix.Data;

using Newtonsoft.Json;

using Obvorix.Lockdown.Common.Model;
using Obvorix.Lockdown.API;


namespace Obvorix.BusinessLogic
{
    public class TELBEZOSystemManager
    {
        /// <summary>
        /// Private, so the only instance is the one created for Instance; the internet state starts
        /// as Unknown.
        /// </summary>
        private TELBEZOSystemManager()
        {
            InternetState = DiagnosticUtilities.InternetStates.Unknown;
        }

        public DiagnosticUtilities.InternetStates InternetState { get; private set; }

        /// <summary>
        /// Returns early on a folder rights failure, before drivers are cleaned or the desktop
        /// unlocked; otherwise the result comes from SystemCheck.DoesMachineMeetPreRunDiagnostics,
        /// whatever the restore step did.
        /// </summary>
        public OperationResult PerformSystemStartupDiagnostics()
        {
            //First make sure working diretory settings are valid
            if (!TELBEZODiagnostics.DoesCurrentUserHaveSufficientRights(TELBEZOApplicationSettings.Instance.TELBEZOBaseDirectory, TELBEZOApplicationSettings.Instance.TELBEZODataDirectory))
            {
                return OperationResult.CreateFailedResult(TELBEZODiagnostics.DiagnosticResults.PreRunFolderPermissionsFail);
            }

            //Remove drivers since this is the beginning of an exam session
            DriverManager.Instance.CleanupAfterDrivers();

            //Attempt to reset lockdown machine state
            AttemptLockdownMachineRestore();

            return SystemCheck.DoesMachineMeetPreRunDiagnostics();
        }

        public void AttemptLockdownMachineRestore()
        {
            // Any exception from getting the token or unlocking is caught and dropped, so startup
            // diagnostics go on even when the lockdown service cannot be reached.
            try
            {
                var token = Authorization.GetToken("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET");

                var _lockdownServices = new LockdownServices()
                {
                    AuthorizationToken = token,
                };

                //Unlock Windows in case it was left locked
                _lockdownServices.UnlockDesktop(LockdownServices.UnlockLevel.Logoff);
                // Runs after the Logoff-level unlock, so both unlock levels are requested, in that
                // order.
                _lockdownServices.UnlockDesktop(LockdownServices.UnlockLevel.Normal);
            }
            catch { }
        }

        /// <summary>
        /// The checks are ordered: a missing center decides first, even for test candidates; then
        /// candidates pass, non-admins fail, and admins pass only for the current center. Example:
        /// a user who administers two centers, neither matching the current center's CustomerID,
        /// gets a count of 2 and is not a candidate; IsAdministrator returns false, so the
        /// LoginNotMemberOfCurrentCenter failure is returned.
        /// </summary>
        public static OperationResult ShouldAllowUserLogin(User user)
        {
            if (user == null)
            {
                // ResultCode 3 is a literal here, not taken from OperationResultCode.
                return OperationResult.CreateFailedResult(new OperationResultResultValue() { ResultCode = 3, ResultValue = "Null or invalid user supplied to ShouldAllowUserLogin" });
            }

            bool userIsADirectClientOrLicensedResource = user.IsTestCandidate();
            Int32 adminCustomerCount = user.GetAdministratorCenterCount();
            bool userIsACenterOrRegionalAdmin = adminCustomerCount > 0;
            bool userIsAdminOfCurrentTestCenter = false;
            TELBEZORole currentCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
            // A center counts as set only when it exists and reports IsValid; a configured but
            // invalid center is treated as unset.
            bool isCenterInfoSet = currentCenter != null && currentCenter.IsValid;

            if ((isCenterInfoSet) && (userIsACenterOrRegionalAdmin))
            {
                // Looked up only when a center is set and the user administers some center; in
                // every other case it stays false.
                userIsAdminOfCurrentTestCenter = user.IsAdministrator(currentCenter.CustomerID);
            }

            if (!isCenterInfoSet)
            {
                if (userIsACenterOrRegionalAdmin && (adminCustomerCount > 0))
                {
                    // Success, not failure: an admin may log in to supply the missing center, and
                    // the caller sees RequiresCenterInfo in ResultCode.
                    return OperationResult.CreateSuccessResult(new OperationResultResultValue() { ResultCode = (Int32)OperationResultCode.RequiresCenterInfo, ResultValue = LocalizationManager.localStrings.TELBEZOInfo_Message_CenterInfoNotSet.AppendErrorNumber(ErrorNumber.Number20003) });
                }
                else
                {
                    return OperationResult.CreateFailedResult(new OperationResultResultValue() { ResultCode = (Int32)OperationResultCode.Error, ResultValue = LocalizationManager.localStrings.Error_Configuration_CenterNotSet.AppendErrorNumber(ErrorNumber.Number20003) });
                }
            }

            if (userIsADirectClientOrLicensedResource)
            {
                // ResultValue is the number 1 here, while the admin success below carries
                // LoginExamAdminSuccess, so callers can tell a candidate login from an admin
                // login.
                return OperationResult.CreateSuccessResult(new OperationResultResultValue() { ResultCode = (Int32)OperationResultCode.Success, ResultValue = 1 });
            }

            if (!userIsACenterOrRegionalAdmin)
            {
                return OperationResult.CreateFailedResult(new OperationResultResultValue() { ResultCode = (Int32)OperationResultCode.Error, ResultValue = LocalizationManager.localStrings.Error_Login_InsufficientRights.AppendErrorNumber(ErrorNumber.Number20004) });
            }

            if (userIsAdminOfCurrentTestCenter)
            {
                return OperationResult.CreateSuccessResult(new OperationResultResultValue() { ResultCode = (Int32)OperationResultCode.Success, ResultValue = (Int32)OperationResultCode.LoginExamAdminSuccess });
            }

            // Reached only by admins of some other center, so the result is the not-a-member
            // failure with error number 20002.
            return OperationResult.CreateFailedResult(adminCustomerCount <= 0 ? new OperationResultResultValue { ResultCode = (Int32)OperationResultCode.Error, ResultValue = LocalizationManager.localStrings.Error_Login_InsufficientRights.AppendErrorNumber(ErrorNumber.Number20004) } : new OperationResultResultValue { ResultCode = (Int32)OperationResultCode.LoginNotMemberOfCurrentCenter, ResultValue = LocalizationManager.localStrings.TELBEZOInfo_Message_NotAMemberOfCurrentCenter.AppendErrorNumber(ErrorNumber.Number20002) });

        }

        public static TELBEZOSystemManager Instance { get; } = new TELBEZOSystemManager();
    }

    /// <summary>
    /// Holds localized label strings for the update console, keyed by the Label.* names, plus an
    /// optional proxy.
    /// </summary>
    public class ConfigUpdateInstructions
    {
        #region Variables

        private const string TableInstructions = "Instructions";
        private const string Key_LocalizationData = "LocalizationData";
        private const string Key_UpdateInstructions = "UpdateInstructions";
        private const string Key_UpdateNodes = "UpdateNodes";
        private const string Key_Proxy_Address = "ProxyAddress";
        private const string Key_Proxy_Port = "ProxyPort";
        private const string Key_Proxy_Username = "ProxyUsername";
        private const string Key_Proxy_Password = "ProxyPassword";

        private const string Localization_Key_Header = "Label.Header";
        private const string Localization_Key_Failed = "Label.Update.Failed";
        private const string Localization_Key_Succeeded = "Label.Update.Succeeded";
        private const string Localization_Key_Restart = "Label.Update.Restart";
        private const string Localization_Key_DownloadProgress = "Label.DownloadProgress";

        private const string Localization_Prefix = "ConsoleUpdater.";

        private const string CUIFileName = "cui.xml";

        #endregion
       

        #region Properties

        /// <summary>
        /// Localization data to display messages for updates
        /// </summary>
        private Dictionary<String, String> LocalizationData { set; get; }
        public System.Net.WebProxy Proxy { set; get; }
        #endregion Properties

        #region Initialization

        /// <summary>
        /// Init with localization values used by the AutoUpdater Console
        /// </summary>
        public ConfigUpdateInstructions()
        {
            // The five keys are distinct, so Add does not throw; the values are read from the
            // current localization strings at construction time.
            LocalizationData = new Dictionary<string, string>();
            LocalizationData.Add(Localization_Key_Failed, LocalizationManager.localStrings.ConsoleUpdater_Label_Update_Failed);
            LocalizationData.Add(Localization_Key_Header, LocalizationManager.localStrings.ConsoleUpdater_Label_Header);
            LocalizationData.Add(Localization_Key_Succeeded, LocalizationManager.localStrings.ConsoleUpdater_Label_Update_Succeeded);
            LocalizationData.Add(Localization_Key_Restart, LocalizationManager.localStrings.ConsoleUpdater_Label_Update_Restart);
            LocalizationData.Add(Localization_Key_DownloadProgress, LocalizationManager.localStrings.ConsoleUpdater_Label_DownloadProgress);
        }

        #endregion Initialization
    }
}
