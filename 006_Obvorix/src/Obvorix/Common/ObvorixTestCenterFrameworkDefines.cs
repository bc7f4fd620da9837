/*
 * Shared definitions for the test-center framework: a static event that any code raises through
 * RaiseTELBEZOFrameworkGlobalEvent and any subscriber handles, enums for event kinds, pathway
 * modes, server types and login results, and constants for file names, portal URLs and UI colours.
 * Several enums give more than one name to a value, so a switch can hold only one case per value,
 * and which name ToString returns for a shared value is not guaranteed.
 */
using System.Drawing;

namespace Obvorix.Common
{
    /// <summary>
    /// Framework-wide definitions: the global event that screens raise and the console program
    /// handles, the pathway modes, server types, login codes, UI colours, portal URLs and file names.
    /// </summary>
    public static class ObvorixTestCenterFrameworkDefines
    {
        /// <summary>
        /// Names that callers use for the same event stand as aliases of one value, so a screen
        /// raising SettingsVisible reaches the handler that checks ShowSettings.
        /// </summary>
        public enum TELBEZOFrameworkEventType
        {
            /// <summary>
            /// SixteenBit is 0, the value an unset field of this type holds.
            /// </summary>
            SixteenBit,
            ShowSettings,
            Logout,
            Relogin,
            ShowSupport,
            LanguageLocalization,
            LogoutRelogin,
            ConsoleRestart,
            ShowServiceStatus,
            WindowsAppFocus,
            HomeCertificationTrackClicked,
            DriverTimerStarted,
            DriverTimerStopped,
            LaunchHTMLHelpContent,
            CTCFStopExam,
            TELBEZOFrameworkEventCLIENT_QUEUE_DEPTH,
            SettingsVisible = ShowSettings,
            SettingsLinkClicked = ShowSettings,
            HelpVisible = ShowSupport,
            HelpLinkClicked = ShowSupport,
            HelpTileClicked = ShowSupport,
            LogOutTheProctor = Logout,
            TestCenterChanged = Relogin,
            LeaveObvorixPathway = LogoutRelogin,
            /// <summary>
            /// Every alias has an explicit value, so the distinct members keep 0 to 15. A new
            /// member without a value placed after CloseTheConsole (7) would get 8 and collide with
            /// ShowServiceStatus.
            /// </summary>
            CloseTheConsole = ConsoleRestart
        }

        /// <summary>
        /// The data argument is untyped, so handlers cast it according to eventType.
        /// </summary>
        public delegate void TELBEZOFrameworkEventDelegate(TELBEZOFrameworkEventType eventType, object data);

        /// <summary>
        /// Being static, the event keeps each subscriber's target alive until the handler is
        /// removed.
        /// </summary>
        public static event TELBEZOFrameworkEventDelegate TELBEZOFrameworkGlobalEvent;

        /// <summary>
        /// Calls every subscriber on the caller's thread; with none subscribed nothing happens.
        /// </summary>
        public static void RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType eventType, object data = null)
        {
            // The null-conditional reads the delegate once, so a handler removed meanwhile on
            // another thread can't cause a null call. An exception in a handler reaches the raiser
            // and skips later handlers.
            TELBEZOFrameworkGlobalEvent?.Invoke(eventType, data);
        }

        /// <summary>
        /// Default is 0; Normal is the same value, and ConfigTest has three names.
        /// </summary>
        public enum PathwayModes
        {
            Default,
            Candidate,
            Certify,
            PracticeExam,
            Assesment,
            ResultExplorer,
            ConfigTest,
            Normal = Default,
            Config_Test = ConfigTest,
            ConfigurationTest = ConfigTest
        }

        /// <summary>
        /// Stored by number in SystemConfiguration.ObvorixServerType; the upper-case names are the
        /// platform names the hub sends.
        /// </summary>
        public enum ObvorixServerTypes
        {
            /// <summary>
            /// Numbers are explicit so stored values keep their meaning; Enum.Parse("PATHWAYS")
            /// gives 7, the same as Pathways.
            /// </summary>
            Dev = 0,
            Test = 1,
            Production = 2,
            Stage = 3,
            Sandbox = 4,
            RELEASE_TEST = 5,
            RELEASE_TEST_2 = 6,
            Pathways = 7,
            DEV = Dev,
            TEST = Test,
            PRODUCTION = Production,
            STAGE = Stage,
            SANDBOX = Sandbox,
            PATHWAYS = Pathways
        }

        public enum LoginResponseCodes
        {
            /// <summary>
            /// LoginSucceeded is 0, the default value.
            /// </summary>
            LoginSucceeded,
            LoginCanceled,
            UserNotAuthorized
        }

        public const string TELBEZOFramework_ConfigFile = "TELBEZOConfig.enc";
        public const string Version_LogFile = "VersionLog.txt";

        /// <summary>
        /// Each URL keeps a %ServerName% token to be replaced before use; the error handler URL
        /// ends in "=" so a path can be appended.
        /// </summary>
        public const string URL_ErrorHandler = "https://%ServerName%/ErrorHandler.aspx?aspxerrorpath=";
        public const string URL_SupportCenterTarget = "https://%ServerName%/Support/SupportCenter.aspx";
        public const string URL_ScoreReportTarget = "https://%ServerName%/Candidate/ScoreReport.aspx";
        public const string URL_ModifyProfileTarget = "https://%ServerName%/Candidate/ModifyProfile.aspx";
        public const string URL_OrgAdminInventoryTarget = "https://%ServerName%/OrgAdmin/Inventory.aspx";

        /// <summary>
        /// Colors are static readonly fields because a Color struct cannot be const. Step_Enabled
        /// matches GenericBlue, and Step_Current matches SelectedGreen.
        /// </summary>
        public static readonly Color ModernUI_Color_Step_Enabled = Color.FromArgb(0, 114, 198);
        public static readonly Color ModernUI_Color_Step_Disabled = Color.FromArgb(160, 160, 160);
        public static readonly Color ModernUI_Color_Step_Current = Color.FromArgb(0, 153, 76);
        public static readonly Color ModernUI_Color_DisabledGray = Color.FromArgb(128, 128, 128);
        public static readonly Color ModernUI_Color_SelectedGreen = Color.FromArgb(0, 153, 76);
        public static readonly Color ModernUI_Color_GenericBlue = Color.FromArgb(0, 114, 198);
        public static readonly Color ModernUI_Color_Red = Color.FromArgb(204, 0, 0);
        public static readonly Color ModernUI_Tile_Green = Color.FromArgb(0, 138, 0);
        public static readonly Color ModernUI_Tile_Blue = Color.FromArgb(27, 161, 226);
        public static readonly Color Notification_Color_OrangeOnGreen = Color.FromArgb(240, 150, 9);
        public static readonly Color Form_Button_TextColor = Color.White;
        public static readonly Color Form_Button_TextColor_Rollover = Color.FromArgb(255, 230, 150);
        public static readonly Color TextDarkBlue = Color.FromArgb(0, 51, 102);
        public static readonly Color TextDisabledBlue = Color.FromArgb(120, 150, 180);
        /// <summary>
        /// The high-contrast set puts yellow text and focus on black backgrounds.
        /// </summary>
        public static readonly Color ACC_HighContrast_Transparent_Label_Text = Color.Yellow;
        public static readonly Color ACC_HighContrast_Form_Background = Color.Black;
        public static readonly Color ACC_HighContrast_Container_Background = Color.Black;
        public static readonly Color ACC_Textbox_Focus = Color.Yellow;
    }
}
