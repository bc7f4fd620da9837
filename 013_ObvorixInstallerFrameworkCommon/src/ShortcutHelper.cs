/*
 * Builds Windows shortcut descriptions and writes them as .lnk files through the Windows Script
 * Host COM shortcut object. CreateShortcutData turns installer choices into zero, one or two
 * ShortcutData entries, one for the all-users desktop and one for the all-users Start Menu. Each
 * entry can then be passed to CreateShortcut, which checks its paths, fills the shortcut and saves
 * it.
 */
using Obvorix.Data;
using IWshRuntimeLibrary;
using System;
using System.Collections.Generic;
using System.IO;

using File = System.IO.File;


namespace Obvorix.InstallerFramework.Common
{
    public class ShortcutHelper
    {
        public static void CreateShortcut(ShortcutData data)
        {
            // These checks run before the try block, so their messages reach the caller without
            // the "Could not create shortcut" wrapper.
            if (data.ShortcutPath.IsNullOrEmptyTrim())
            {
                throw new Exception("No path was specified");
            }
            if (data.TargetPath.IsNullOrEmptyTrim())
            {
                throw new Exception("No target path was specified");
            }
            try
            {
                WshShell wshShell = new WshShell();
                // The returned shortcut object only describes the link; nothing is written to disk
                // until Save is called.
                IWshShortcut shortCut = (IWshShortcut)wshShell.CreateShortcut(data.ShortcutPath);

                shortCut.Arguments = data.Arguments ?? string.Empty;
                shortCut.Description = data.Description ?? string.Empty;
                shortCut.Hotkey = data.Hotkey ?? string.Empty;
                shortCut.TargetPath = data.TargetPath;
                // The ?? operator binds more loosely than +, so a null IconPath yields TargetPath
                // plus ",0", for example "C:\App\a.exe,0", which is the target file's first icon.
                shortCut.IconLocation = data.IconPath ?? data.TargetPath + ",0";
                shortCut.WorkingDirectory = data.WorkingDirectory;
                shortCut.Save();
            }
            catch (Exception ex)
            {
                // Any COM or file-system failure is rethrown with the original exception kept as
                // InnerException.
                throw new Exception("Could not create shortcut", ex);
            }
        }


        public struct ShortcutData
        {
            public string Arguments;
            public string Description;
            public string Hotkey;
            public string IconPath;
            public string ShortcutPath;
            public string TargetPath;
            public string WorkingDirectory;
        }

        /// <summary>
        /// LinkName is joined unchanged as the last path segment, and Arguments, Hotkey and
        /// WorkingDirectory are left null.
        /// </summary>
        public static List<ShortcutData> CreateShortcutData(string targetPath, string iconPath, string LinkName, string Description, bool CreateDesktopShortcut, bool CreateStartMenuShortcut)
        {
            List<ShortcutData> data = new List<ShortcutData>();
            if (CreateDesktopShortcut)
            {
                var shortcutData = new ShortcutData
                {
                    ShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), LinkName),
                    TargetPath = targetPath,
                    Description = Description
                };
                // A blank iconPath leaves IconPath null, so CreateShortcut falls back to the
                // target's own icon.
                if (!iconPath.IsNullOrEmptyTrim())
                {
                    shortcutData.IconPath = iconPath;
                }
                data.Add(shortcutData);
            }
            if (CreateStartMenuShortcut)
            {
                var shortcutData = new ShortcutData
                {
                    ShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Obvorix", LinkName),
                    TargetPath = targetPath,
                    Description = Description
                };
                if (!iconPath.IsNullOrEmptyTrim())
                {
                    shortcutData.IconPath = iconPath;
                }
                data.Add(shortcutData);
            }
            // If both flags are false, the returned list is empty.
            return data;
        }
    }
}
