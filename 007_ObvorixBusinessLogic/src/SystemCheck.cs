using log4net;

using Microsoft.Win32;

using Obvorix.Common;
using static Obvorix.Common.DiagnosticUtilities;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;


namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Static pre-run checks on the local machine.
    /// </summary>
    public class SystemCheck
    {
        /// <summary>
        /// Certain operations are needed before we run PreRun hardware tests. 
        /// This includes, for example, verifying that the console's font 
        /// is installed.
        /// </summary>
        public static OperationResult DoesMachineMeetPreRunDiagnostics()
        {
            TELBEZOApplicationSettings telbezoApplicationSettings = TELBEZOApplicationSettings.Instance;

            OperationResult Result = new OperationResult();

            // Check for TELBEZO's font.
            if (!IsFontInstalled(telbezoApplicationSettings.TELBEZOLocalizationManager.GetDefaultFontName()))
            {
                // A missing default console font is the only condition that fails this check.
                return OperationResult.CreateFailedResult(TELBEZODiagnostics.DiagnosticResults.ConsoleFontNotFound);
            }

            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        ///     This function runs all checks to make sure that the
        ///     program can run on the current hardware/machine.
        /// </summary>
        public static bool DoesProgramMeetHardwareRequirements()
        {
            // Resolution is checked only when QAConfiguration exists and driver QA mode is off. A
            // null QAConfiguration skips the check and passes.
            if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.QAConfiguration != null &&
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.QAConfiguration.DriverQAModeEnabled == false)
            {
                // Check Program Resolution
                if (CheckMachineResolution(AllowedResolution.ONE_TWENTY_EIGHT_FOURTY_THREE) == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        ///     Can the machine reach the registration server?
        /// </summary>
        public static bool CanMachinePingObvorix(ObvorixServerTypes ServerType)
        {
            // When the private config turns pinging off for this server type, the machine is
            // reported as reachable without any network call.
            if (TELBEZOApplicationSettings.Instance._PrivateConfig != null)
            {
                if (!TELBEZOApplicationSettings.Instance._PrivateConfig.privateCfgData.PingServer(ServerType))
                {
                    return true;
                }
            }

            // Otherwise the registration URL for this server type is pinged over https.
            return CanPingServer("https://" + TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetObvorixServerBaseURL("ObvorixRegistrationUrl", ServerType), false, 30000, 3);
        }
    }
}
