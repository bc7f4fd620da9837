/*
 * Shared constants for software updates: element names read from the file-replacement XML, an
 * update result enum, path tokens, and the executables, arguments and file extensions used to
 * register components. The class holds no state, and callers reference the constants directly.
 */
namespace Obvorix.Data
{
    /// <summary>
    /// Has no instance members; everything here is a constant or the nested enum.
    /// </summary>
    public class SoftwareUpdateServicesCommon
    {
        /// <summary>
        /// Defines the file nodes in thee xml document
        /// </summary>
        public const string
            FILE_REPLACEMENT_NODEKEYWORD_FILE = "File",
            FILE_REPLACEMENT_NODEKEYWORD_REPLACEFILE = "ReplaceFile",
            FILE_REPLACEMENT_NODEKEYWORD_REPLACEFILEWITH = "ReplaceFileWith",
            FILE_REPLACEMENT_NODEKEYWORD_CONFIGURATION = "Configuration",
            FILE_REPLACEMENT_NODEKEYWORD_SETTINGS = "Settings",
            FILE_REPLACEMENT_NODEKEYWORD_RUNAFTER = "RunAfter",
            FILE_REPLACEMENT_NODEKEYWORD_BACKUPDIRECTORY = "BackupDirectory",
            FILE_REPLACEMENT_NODEKEYWORD_STRINGS = "Strings",
            FILE_REPLACEMENT_NODEKEYWORD_STRING = "String",
            FILE_REPLACEMENT_NODEKEYWORD_KEY = "Key",
            FILE_REPLACEMENT_NODEKEYWORD_VALUE = "Value",
            FILE_REPLACEMENT_NODEKEYWORD_FILES = "Files",
            FILE_REPLACEMENT_NODEKEYWORD_PROCESSID = "WaitForProcessID",
            FILE_REPLACEMENT_NODEKEYWORD_RUNSILENTLY = "RunSilently"
        ;

        /// <summary>
        /// NEED_SUSUPDATE_SHUTDOWN is bridator own outcome, separate from SUCCEEDED and FAILED.
        /// </summary>
        public enum SOFTWARE_UPDATE_RESULT { SUCCEEDED, FAILED, NOT_NEEDED, NEED_SUSUPDATE_SHUTDOWN }

        /// <summary>
        /// The percent tokens are literal text that includes both percent signs. InfRegArg and
        /// InfUnregArg are composite format strings whose {0} slot must be filled with
        /// string.Format before use; passed as they are, the braces stay in the text.
        /// </summary>
        public const string
            FilePathReplacmentProgramFiles = "%PROGRAMFILES%",
            FilePathReplacmentSystem = "%SYSTEM%",
            FilePathReplacmentWindows = "%WINDOWS%",
            FilePathReplacmentConsole = "%CONSOLE%",
            RegExeArg = "/regserver",
            RegSvr = "regsvr32.exe",
            InfRegArg = "setupapi,InstallHinfSection DefaultInstall 132 {0}",
            InfRegExe = "rundll32.exe",
            UnRegExeArg = "/unregserver",
            InfUnregArg = "setupapi,InstallHinfSection DefaultUninstall 132 {0}",
            DllExtension = ".dll",
            OcxExtension = ".ocx",
            ExeExtension = ".exe",
            InfExtension = ".inf"
        ;
    }
}
