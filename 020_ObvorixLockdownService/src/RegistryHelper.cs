using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

using Obvorix.Lockdown.Common;

namespace Obvorix.Lockdown.Service
{
    /// <summary>
    /// Static helpers for the service: finding and recording bridator install path, building the
    /// predefined lockdown registry items, and merging .reg files into a given user's hive.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// install path of the service, where the service, bridator config file and System.Data.SQLite.dll are installed
        /// obtained from windows registry on demand
        /// </summary>
        private static string m_ServiceInstallPath;

        /// <summary>
        ///  path of the Lockdown Release client executable
        ///  which will start automatically if the Lockdown Applocation terminates abnormally during an exam  
        /// </summary>
        private static string m_ReleaseLockdownAppPath;

        /// <summary>
        /// All members are static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private RegistryHelper()
        {
        }

        /// <summary>
        /// install path of the service, where the service, bridator config file and System.Data.SQLite.dll are installed
        /// </summary>
        public static string ServiceInstallPath
        {
            get
            {
                // Null means the path has not been resolved yet. The registry is read only on the
                // first get. Setting the property to null makes the next get read it again.
                if (m_ServiceInstallPath == null)
                {
                    m_ServiceInstallPath = GetServiceInstallPath();
                }

                return m_ServiceInstallPath;
            }
            set
            {
                m_ServiceInstallPath = value;
            }
        }


        /// <summary>
        /// Returns the service install path from the HKLM registry key of the service
        /// under the value "InstallPath". If the value doesnt exist or is not under Program Files, the key is created
        /// if needed and the value is set to the service exe's path 
        /// </summary>
        public static string GetServiceInstallPath()
        {
            RegistryKey regKeyAppRoot = Registry.LocalMachine;
            // This must match the key deleted in RemoveRegistryEntriesOnUninstall, or uninstall
            // leaves the stored path behind.
            string subKey = "Software\\Obvorix\\LockdownService";
            string InstallPath = "InstallPath";
            object valObject = null;
            string installPath = null;

            // OpenSubKey returns null when the key does not exist, and that case is handled below.
            RegistryKey regKeyObvorix = regKeyAppRoot.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

            //First look for installpath in registry
            if (regKeyObvorix != null)
            {
                valObject = regKeyObvorix.GetValue(InstallPath);
                if (valObject != null)
                    installPath = valObject.ToString();
            }

            // A stored path outside Program Files is treated the same as a missing one. It is
            // replaced below by the directory of the running assembly.
            if (installPath != null && !installPath.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)))
                installPath = null;

            //If no valid install path was found, it should be detected and written into the registry now
            if (string.IsNullOrEmpty(installPath))
            {
                // The handle is closed before the key is opened again for writing, so only one
                // handle stays in use.
                if (regKeyObvorix != null)
                    regKeyObvorix.Close();

                Assembly serviceAssembly = Assembly.GetExecutingAssembly();
                // This is the directory that holds the running service assembly, without the file
                // name.
                installPath = Path.GetDirectoryName(serviceAssembly.Location);

                regKeyObvorix = regKeyAppRoot.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                // CreateSubKey also creates any missing parent keys along the path.
                if (regKeyObvorix == null)
                    regKeyObvorix = regKeyAppRoot.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (regKeyObvorix != null)
                    regKeyObvorix.SetValue(InstallPath, installPath, RegistryValueKind.String);
            }

            return installPath;
        }

        /// <summary>
        /// Returns full name of the release lockdown application exe
        /// </summary>
        public static string GetReleaseLockdownAppPath()
        {
            // The path is built once and cached. A later change to ServiceInstallPath does not
            // update it.
            if (m_ReleaseLockdownAppPath == null)
            {
                // This is a plain concatenation, so ServiceInstallPath is expected to have no
                // trailing backslash. Path.GetDirectoryName gives that form for any path below a
                // drive root.
                m_ReleaseLockdownAppPath = ServiceInstallPath + @"\Obvorix.Lockdown.Client.exe";
            }
            return m_ReleaseLockdownAppPath;
        }

        /// <summary>
        /// Deletes the service's registry subkey when the service is uninstalled
        /// </summary>
        public static void RemoveRegistryEntriesOnUninstall()
        {
            RegistryKey regKeyAppRoot = Registry.LocalMachine;
            string subKey = "Software\\Obvorix\\LockdownService";

          if (Debugger.IsAttached)
              Debugger.Break();


            RegistryKey regKeyObvorix = regKeyAppRoot.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (regKeyObvorix != null)
            {
                // The handle is closed before the tree is deleted. DeleteSubKeyTree removes all
                // values and child keys under the subkey.
                regKeyObvorix.Close();
                regKeyAppRoot.DeleteSubKeyTree(subKey);
            }
        }

        /// <summary>
        /// Factory method for creating predefined Registry Items.
        /// Constructs the registry item based on the predefined RegistryItemType enum given
        /// </summary>
        public static RegistryItem CreatePredefinedItem(RegistryItem.RegistryItemType itemType, string sid, bool getOriginalValue)
        {
            RegistryItem regItem = null;
            // Arguments are passed in the order lockdown value, then default restore value. For
            // example, TaskMgr writes DWORD 1 on lockdown and uses 0 as bridator default restore value.
            switch (itemType)
            {
                case RegistryItem.RegistryItemType.TaskMgr:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, 1, 0, RegistryValueKind.DWord,
                        @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableTaskMgr", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.LockWS:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, 1, 0, RegistryValueKind.DWord,
                        @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableLockWorkstation", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.ChangePswd:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, 1, 0, RegistryValueKind.DWord,
                        @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableChangePassword", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.LogOff:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, 1, 0, RegistryValueKind.DWord,
                        @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoLogoff", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.ScreenSaver:
                    // The lockdown value is null, so Apply deletes an existing screen saver value.
                    // The system screen saver path is kept as the default restore value.
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, null, @"C:\Windows\system32\scrnsave.scr", RegistryValueKind.String,
                        @"Control Panel\Desktop", "SCRNSAVE.EXE", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.ScriptDebugger_Debugger:
                    // The lockdown value and the default restore value are the same here.
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, "yes", "yes", RegistryValueKind.String,
                        @"Software\Microsoft\Internet Explorer\Main", @"Disable Script Debugger", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.ScriptDebugger_DebuggerIE:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, "yes", "yes", RegistryValueKind.String,
                        @"Software\Microsoft\Internet Explorer\Main", @"DisableScriptDebuggerIE", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.LanguageBarHelp:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, 3, 1, RegistryValueKind.DWord,
                        @"Software\Microsoft\CTF\LangBar\ItemState\{ED9D5450-EBE6-4255-8289-F8A31E687228}", "DemoteLevel", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.SwitchUser:
                    // This item lives under HKLM, so the sid is not used and the setting applies
                    // to every user of the machine.
                    regItem = new RegistryItem(itemType, Registry.LocalMachine, 1, 0, RegistryValueKind.DWord,
                        @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "HideFastUserSwitching", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.AutoRun:
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, 1, 0, RegistryValueKind.DWord,
                        @"Software\Microsoft\Windows\CurrentVersion\Explorer\AutoplayHandlers", "DisableAutoplay", sid, getOriginalValue);
                    break;

                case RegistryItem.RegistryItemType.LockdownRecovery:
                    // This writes the release client path into the user's Run key, so the client
                    // starts at that user's next sign-in. There is no default restore value.
                    regItem = new RegistryItem(itemType, Registry.CurrentUser, GetReleaseLockdownAppPath(), null, RegistryValueKind.String,
                        @"Software\Microsoft\Windows\CurrentVersion\Run", @"CPExamRelease", sid, getOriginalValue);
                    break;

                default:
                    // Custom items cannot be built here and come back as null. Any other value not
                    // handled above throws.
                    if (itemType != RegistryItem.RegistryItemType.Custom)
                    {
                        throw new ExamException(new RequestStatus(RequestStatusType.FailedToCreatePredefinedRegistryItem, Enum.GetName(typeof(RegistryItem.RegistryItemType), itemType)));
                    }
                    // Callers must build Custom items with the RegistryItem constructor instead.
                    regItem = null; //RegistryItem.Type = Custom cannot be created here
                    break;
            }
            return regItem;
        }

        /// <summary>
        /// Locates an item on the list, based on the type
        /// Currently, used to get the recovery item (item that starts the Lockdown release app on service exit/startup)
        /// </summary>
        public static RegistryItem FindItem(RegistryItem.RegistryItemType itemType, List<RegistryItem> itemList)
        {
            RegistryItem itemFound = null;
            // The first matching item in list order is returned.
            foreach (RegistryItem regItem in itemList)
            {
                if (regItem.ItemType == itemType)
                {
                    itemFound = regItem;
                    break;
                }
            }
            // The method never returns null. A missing item is reported as an exception instead.
            if (itemFound == null)
                throw new ExamException(new RequestStatus(RequestStatusType.EssentialRegistryItemMissing, itemType.ToString()));
            return itemFound;
        }

        /// <summary>
        /// used for constructing a custom item - converts the root string to bridator dotnet enum
        /// </summary>
        public static RegistryKey GetRootKey(string rootName)
        {
            // Only exact, upper-case names match. These are the same strings that RegistryKey.Name
            // gives for the standard roots, which is what Serialize writes.
            switch (rootName)
            {
                case "HKEY_CLASSES_ROOT":
                    return Registry.ClassesRoot;

                case "HKEY_CURRENT_CONFIG":
                    return Registry.CurrentConfig;

                case "HKEY_CURRENT_USER":
                    return Registry.CurrentUser;

                case "HKEY_LOCAL_MACHINE":
                    return Registry.LocalMachine;

                case "HKEY_USERS":
                    return Registry.Users;

                default:
                    throw new Exception("Unexpected registry root name:" + rootName);
            }
        }

        /// <summary>
        /// Looks into the .reg text file passed, creates a temp file using the text
        /// of the current user binary base address (replaced by sid and users root)
        /// and merges the temp file using regedit
        /// Returns boolean indicating success
        /// </summary>
        /// <returns>success of operation. True if success</returns>
        public static bool MergeRegistryChanges(string MergeFilePath, string sid)
        {
            bool mergeSuccessful = false;
            string newFile = null;

            if (!System.IO.File.Exists(MergeFilePath))
                throw new ExamException(new RequestStatus(RequestStatusType.FileNotFound, MergeFilePath));

            using (FileStream stream = File.OpenRead(MergeFilePath))
            {
                using (MemoryStream innerStream = new MemoryStream())
                {
                    innerStream.SetLength(stream.Length);
                    // The whole file is read into the memory buffer. The int cast limits files to
                    // 2 GB.
                    stream.Read(innerStream.GetBuffer(), 0, (int)stream.Length);
                    innerStream.Flush();

                    //Make changes to the memory stream - tag for the current user's binary base address will be replaced with the value of the sid of the user
                    StringBuilder strContent = new StringBuilder(new StreamReader(innerStream).ReadToEnd());
                    // The service runs as LocalSystem, so bridator own HKEY_CURRENT_USER is not the
                    // signed-in user's. For example, "[HKEY_CURRENT_USER\Software\X]" becomes
                    // "[HKEY_USERS\S-1-5-21-1\Software\X]" for sid "S-1-5-21-1".
                    strContent.Replace(@"[HKEY_CURRENT_USER", @"[HKEY_USERS\" + sid);

                    //Create a temp merge file with the new content
                    newFile = Path.GetTempFileName();
                    // The temp file is written as UTF-8 whatever the encoding of the source file.
                    File.WriteAllText(newFile, strContent.ToString());
                }
            }

            //If a changed temp merge file was created, use regedit to merge it
            if (newFile != null)
            {
                try
                {
                    // The /s switch merges silently, with no prompt. The path is quoted so that
                    // spaces in the temp directory are handled.
                    using (Process regeditProcess = Process.Start("regedit.exe", "/s \"" + newFile + "\""))
                    {
                        // The result is true only when regedit exits within 10 seconds. Bridator exit
                        // code is not checked.
                        mergeSuccessful = regeditProcess.WaitForExit(10000);
                    }
                }
                finally
                {
                    // The temp file is removed whatever the outcome. A failed delete is ignored so
                    // it cannot replace the merge result.
                    try { File.Delete(newFile); }
                    catch { }
                }
            }
            return mergeSuccessful;
        }

    }
}
