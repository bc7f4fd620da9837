namespace Obvorix.InstallerFramework.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Obvorix.Common;
    using Obvorix.Data;
    using log4net;

    /// <summary>
    /// A helper class for performing installations.
    /// </summary>
    public class InstallHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(InstallHelper));

        public const string DllExtension = ".dll";
        public const string ExeExtension = ".exe";
        public const string InfExtension = ".inf";
        public const string InfRegArg = "setupapi,InstallHinfSection DefaultInstall 132 {0}";
        public const string InfRegExe = "rundll32.exe";
        public const string InfUnregArg = "setupapi,InstallHinfSection DefaultUninstall 132 {0}";
        public const string OcxExtension = ".ocx";
        public const string RegExeArg = "/regserver";
        public const string RegSvr = "regsvr32.exe";
        public const string SoftwareManifestFile = "SoftwareManifest.xml";
        public const string UnRegExeArg = "/unregserver";

        private long BytesCopied;
        private long TotalFileSize;

        protected string TempDirectory { get; private set; }
        protected string LogFileDirectory = "Logs";
        protected string LogFileName = "InstallLog.txt";
        protected string ManifestAddendumFile = "ManifestAddendum.xml";

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallHelper" /> class.
        /// </summary>
        /// <param name="tempDirectory">The temp directory.</param>
        /// <param name="targetDirectory">The target directory.</param>
        public InstallHelper(string tempDirectory, string targetDirectory)
        {
            TargetDirectory = targetDirectory;
            TempDirectory = tempDirectory;
            PercentComplete = 0;
            InitializeLogger();
        }

        /// <summary>
        /// Initializes a new instance that lists the installed files under fileListName in the
        /// target directory, where the uninstall reads them back.
        /// </summary>
        public InstallHelper(string tempDirectory, string targetDirectory, string fileListName) : this(tempDirectory, targetDirectory)
        {
            FileListName = fileListName;
        }

        /// <summary>
        /// The name of the file in the target directory that lists the installed files.
        /// </summary>
        public string FileListName { get; private set; }

        /// <summary>
        /// The full paths of the files this install placed in the target directory.
        /// </summary>
        public List<string> FileList { get; } = new List<string>();

        /// <summary>
        /// Occurs when percent updated.
        /// </summary>
        public event EventHandler OnPercentUpdated;

        /// <summary>
        /// Gets or sets the percent complete.
        /// </summary>
        /// <value>
        /// The percent complete.
        /// </value>
        public int PercentComplete { get; private set; }

        /// <summary>
        /// Gets or sets the target directory.
        /// </summary>
        /// <value>
        /// The target directory.
        /// </value>
        public string TargetDirectory { get; set; }

        /// <summary>
        /// Performs the install with the given installer name and executes all steps.
        /// </summary>
        /// <param name="InstallerName">Name of the installer.</param>
        /// <returns>The result of the first step that failed, else of the last one.</returns>
        public OperationResult PerformInstall(string InstallerName)
        {
            // Check whether these utilities can actually be installed. 
            OperationResult result = CheckInstallationAllowed();

            // Unlike the later checks, this assumes a non-null result; an override returning null
            // throws here.
            if (result.Succeeded)
            {
                // Okay to install. Begin all installation processes.
                Log.Info("Beginning installation from " + TempDirectory + " to " + TargetDirectory);

                result = PerformInstallFiles(InstallerName);

                // Null counts as failure, so a subclass returning null from a step stops the
                // install without an error.
                if (!OperationResult.IsResultNullOrFailed(result))
                {
                    result = WriteFileList();
                }

                if (!OperationResult.IsResultNullOrFailed(result))
                {
                    Log.Info("Installation of files successful, beginning registry process");

                    result = CreateRegistryEntries();

                    if (!OperationResult.IsResultNullOrFailed(result))
                    {
                        Log.Info("Registry process successful");

                        // Now create shortcuts (which is an adventure onto itself).
                        try
                        {
                            List<ShortcutHelper.ShortcutData> shortCutData = this.GetShortcutData()?.ResultValue as List<ShortcutHelper.ShortcutData>;

                            if (shortCutData != null)
                            {
                                Log.Info("Creating shortcuts");
                                this.CreateShortcuts(shortCutData);
                                Log.Info("Creation of shortcuts successful");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Info("Unable to create shortcuts", ex);
                            // continue anyway
                        }
                    }
                    else
                    {
                        Log.Info("Unable to create registry entries");
                    }
                }
                else
                {
                    Log.Info("Unable to install files");
                }
            }

            return result;
        }

        /// <summary>
        /// Performs the uninstall by removing registry entryies, shortcuts and all installed files.
        /// </summary>
        /// <returns></returns>
        public OperationResult PerformUninstall()
        {
            OperationResult result = new OperationResult();
            string targetDirectory = null;

            Log.Info("Beginning uninstall");

            Log.Info("Uninstalling files");
            result = this.PerformUninstallFiles();

            if (result.Succeeded)
            {
                // The files step is expected to return the removed install path as bridator value; it
                // is put back as the value of the final result.
                targetDirectory = result.ResultValue as string;
                Log.Info("Successfully uninstalled files, removing registry entries");

                result = this.RemoveRegistryKeys();
                // A failed registry removal is not logged as successful; shortcut removal
                // still runs and the failure is kept.
                if (result.Succeeded)
                {
                    Log.Info("Successfully removed registry entries");
                }

                // Must remove shortcuts
                List<ShortcutHelper.ShortcutData> shortCutData = this.GetShortcutData()?.ResultValue as List<ShortcutHelper.ShortcutData>;
                if (shortCutData != null)
                {
                    Log.Info("Removing shortcuts");
                    foreach (ShortcutHelper.ShortcutData data in shortCutData)
                    {
                        try
                        {
                            if (File.Exists(data.ShortcutPath))
                            {
                                File.Delete(data.ShortcutPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex.Message);
                            Log.Error("Could not delete shortcut " + data.ShortcutPath);
                            // A failed shortcut marks the result failed but the loop goes on to
                            // try the rest.
                            result.SetFailed("Could not delete shortcut", ex);
                        }
                    }
                    if (result.Succeeded)
                    {
                        Log.Info("Shortcuts successfully deleted");
                    }
                }
                else if (result == null)
                {
                    result = OperationResult.CreateSuccessResult(true);
                }
                else if (result.Succeeded)
                {
                    result.SetSucceeded();
                }
            }

            // IsNullOrEmptyTrim is called as an extension on a possibly null string, so it must
            // handle null.
            if (result.Succeeded && !targetDirectory.IsNullOrEmptyTrim())
            {
                result.SetSucceeded(targetDirectory);
            }

            return result;
        }

        #region Virtual Methods
        /// <summary>
        /// Checks if installation is allowed.
        /// </summary>
        /// <returns></returns>
        protected virtual OperationResult CheckInstallationAllowed()
        {
            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// Creates the registry entries.
        /// </summary>
        /// <returns></returns>
        protected virtual OperationResult CreateRegistryEntries()
        {
            // Entries are read but not acted on; the method reports success regardless of what
            // GetRegistryEntries returns.
            OperationResult result = GetRegistryEntries();

            if (!OperationResult.IsResultNullOrFailed(result))
            {
                List<string> entries = result.ResultValue as List<string>;

                if (entries != null)
                {
                }             
            }

            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// Returns the install path or null.
        /// </summary>
        /// <returns></returns>
        protected virtual OperationResult GetInstalledPath()
        {
            return null;
        }

        /// <summary>
        /// Gets the registry entries.
        /// </summary>
        /// <returns></returns>
        protected virtual OperationResult GetRegistryEntries()
        {
            return null;
        }

        /// <summary>
        /// Gets the shortcut data.
        /// </summary>
        /// <returns>A result whose value is the list of shortcuts, or null for none.</returns>
        protected virtual OperationResult GetShortcutData()
        {
            return null;
        }

        /// <summary>
        /// Records the installed files (FileList) once they are copied.
        /// </summary>
        protected virtual OperationResult WriteFileList()
        {
            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// Initializes the logger.
        /// </summary>
        protected virtual void InitializeLogger()
        {
        }

        /// <summary>
        /// Notifies subscribers when the percent has been updated.
        /// </summary>
        protected virtual void PercentUpdated()
        {
            if (this.OnPercentUpdated != null)
            {
                // Raised synchronously on the copying thread once per copied file; handlers must
                // marshal to a UI thread themselves.
                this.OnPercentUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Performs the install files.
        /// </summary>
        /// <param name="OmitFileName">Name of the omit file.</param>
        /// <returns></returns>
        protected virtual OperationResult PerformInstallFiles(string OmitFileName)
        {
            OperationResult result = new OperationResult();

            if (!TargetDirectory.IsNullOrEmptyTrim() && !TempDirectory.IsNullOrEmptyTrim())
            {
                // When the target holds beldezo.exe at bridator root, the whole target directory is deleted
                // recursively before any copy, including files not from this installer.
                RemoveOldCompassSb(TargetDirectory);
                if (Directory.Exists(TempDirectory))
                {
                    // Calculate copy sizes to know when we have copied enough
                    // so that we can decide upon a percent complete when copying recursively.
                    try
                    {
                        TotalFileSize = CalculateFileSizeRecursive(TempDirectory);
                        Log.Info(string.Format("Installation total file size calculated at {0} bytes", TotalFileSize));
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Could not calculate total file size");
                        Log.Error(ex);
                        // Failure here is recorded but does not stop the copy; the later
                        // SetSucceeded overwrites it if the copy works, and progress then divides
                        // by a zero total.
                        result.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCalculateSizes, ex);
                    }

                    // Okay now onto creating target directory instance.
                    Log.Info("Target directory set as " + TargetDirectory);

                    try
                    {
                        // Create the target directory if it does not currently exist.
                        if (!Directory.Exists(TargetDirectory))
                        {
                            Directory.CreateDirectory(TargetDirectory);
                            Log.Info(TargetDirectory + " successfully created");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(TargetDirectory + " directory could not be created");
                        Log.Error(ex);
                        result.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCreateTargetDirectory, ex);
                        // Only this failure returns early; the other failures fall through to the
                        // final return.
                        return result;
                    }

                    // And finally, do the actual copy.
                    try
                    {
                        CopyRecursive(TempDirectory, TargetDirectory, OmitFileName);
                        if (!FileListName.IsNullOrEmptyTrim())
                        {
                            File.WriteAllLines(Path.Combine(TargetDirectory, FileListName), FileList);
                        }
                        result.SetSucceeded();
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Installation files could not be copied");
                        Log.Error(ex);
                        result.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCopyFiles, ex);
                    }
                }
                else
                {
                    Log.Error("Source directory " + TempDirectory + " does not exist");
                    result.SetFailed(LocalizationManager.localStrings.Installer_Error_SourceDirectoryDoesNotExist);
                }
            }
            else
            {
                Log.Error("Source or Target installation directory was not defined");
                result.SetFailed(LocalizationManager.localStrings.Installer_Error_NoTargetPathDefined);
            }

            return result;
        }
        /// <summary>
        /// Removes the old compass sb.
        /// </summary>
        /// <param name="compassDir">The compass dir.</param>
        private void RemoveOldCompassSb(string compassDir)
        {
            // An older install always placed beldezo.exe in the root install directory.
            if (Directory.Exists(compassDir))
            {
                if (File.Exists(Path.Combine(compassDir, "beldezo.exe")))
                {
                    InputOutputOperations.DeleteDirectory(compassDir, true);
                }
            }
        }

        /// <summary>
        /// Deletes the files the file list names, the list, and the folders left empty.
        /// </summary>
        /// <returns>The target directory as the result value.</returns>
        protected virtual OperationResult PerformUninstallFiles()
        {
            OperationResult result = new OperationResult();
            try
            {
                string fileList = Path.Combine(TargetDirectory, FileListName);
                foreach (string file in File.ReadAllLines(fileList).Append(fileList))
                {
                    File.Delete(file);
                }
                foreach (string directory in Directory.GetDirectories(TargetDirectory, "*", SearchOption.AllDirectories).OrderByDescending(d => d.Length).Append(TargetDirectory))
                {
                    if (!Directory.EnumerateFileSystemEntries(directory).Any())
                    {
                        Directory.Delete(directory);
                    }
                }
                result.SetSucceeded(TargetDirectory);
            }
            catch (Exception ex)
            {
                Log.Error("Installed files could not be removed", ex);
                result.SetFailed(ex);
            }

            return result;
        }

        /// <summary>
        /// Removes the registry keys.
        /// </summary>
        /// <returns></returns>
        protected virtual OperationResult RemoveRegistryKeys()
        {
            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// Calculates the size of the file size recursively.
        /// Calculates using System.IO.Directory and System.IO.File. Used to 
        /// calculate the file size of an installation.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <returns></returns>
        protected long CalculateFileSizeRecursive(string directory)
        {
            long total = 0;

            // Directory.GetDirectories returns full paths, so Path.Combine with an absolute second
            // part yields that part unchanged.
            foreach (string d in Directory.GetDirectories(directory))
            {
                total += CalculateFileSizeRecursive(Path.Combine(directory, d));
            }

            foreach (string f in Directory.GetFiles(directory))
            {
                // Sums raw file lengths; this total is the denominator for PercentComplete in
                // CopyRecursive.
                total += new FileInfo(Path.Combine(directory, f)).Length;
            }

            return total;
        }

        /// <summary>
        /// Recursively copies all files and directories to the destination folder.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        /// <param name="targetDirectory">The target directory.</param>
        /// <param name="OmitFileName">Name of the omit file.</param>
        protected void CopyRecursive(string sourceDirectory, string targetDirectory, string OmitFileName = "")
        {
            foreach (string s in Directory.GetDirectories(sourceDirectory))
            {
                string targetSubDirectory;
                string subDirectory = Path.GetFileName(s);
                targetSubDirectory = Path.Combine(targetDirectory, subDirectory);
                CopyRecursive(s, targetSubDirectory, OmitFileName);
            }

            // Runs after the subdirectory recursion, so empty source folders still get a target
            // folder.
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
                Log.Info(targetDirectory + " successfully created");
            }

            foreach (string s in Directory.GetFiles(sourceDirectory))
            {
                string fileName = Path.GetFileName(s);
                string newDestinationFile = Path.Combine(targetDirectory, fileName);

                // OmitFileName is matched as a substring of the file name, so one value can
                // skip several files; an empty or null value skips nothing. An omitted file
                // already in the target stays as it is.
                if (!string.IsNullOrEmpty(OmitFileName) && fileName.Contains(OmitFileName)) continue;

                if (File.Exists(newDestinationFile))
                {
                    // A matching existing file is skipped before deletion, so the installed copy
                    // stays and the staged one is never copied; it still counts toward progress
                    // below.
                    if (fileName.Contains("TELBEZOConfig.enc"))
                    {
                        // Leave config file alone, it may be in use by currently running TELBEZOClient
                        continue;
                    }

                    File.Delete(newDestinationFile);
                    Log.Info(newDestinationFile + " already exists, successfully deleted");
                    // Copy again seemingly after deleting. It seemed to not occur immediately.
                    try
                    {
                        File.Copy(s, newDestinationFile);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    File.Copy(s, newDestinationFile);
                }

                Log.Info("Successfully copied file " + newDestinationFile);
                FileList.Add(newDestinationFile);
                // Bytes are added even when the copy inside the try below failed silently, since
                // the file found at the target is measured.
                BytesCopied += new FileInfo(Path.Combine(targetDirectory, fileName)).Length;
                // The copied size is halved, so this method alone reaches at most 50%. Example:
                // 300 of 600 bytes gives floor(50 / 2) = 25. TotalFileSize of zero makes the
                // division NaN or infinity before the int cast, and a failed size calculation
                // leaves it at zero.
                PercentComplete = (int)Math.Floor((BytesCopied / (double)TotalFileSize * 100) / 2);
                PercentUpdated();
            }
        }

        /// <summary>
        /// Registers the DLL.
        /// </summary>
        /// <param name="path">The path.</param>
        protected OperationResult RegisterDll(string path)
        {
            // /s keeps regsvr32 from showing dialogs; the path is quoted so spaces in it survive.
            return this.RunProcess(RegSvr, String.Format("/s \"{0}\"", path));
        }

        /// <summary>
        /// Registers the EXE.
        /// </summary>
        /// <param name="path">The path.</param>
        protected OperationResult RegisterExe(string path)
        {
            return this.RunProcess(path, InstallHelper.RegExeArg);
        }

        /// <summary>
        /// Registers the file.
        /// </summary>
        /// <param name="destinationFile">The destination file.</param>
        protected OperationResult RegisterFile(string destinationFile)
        {
            OperationResult result = new OperationResult();
            // Path.GetExtension keeps the leading dot and case, so ".DLL" falls to the default and
            // is treated as success without registering.
            switch (Path.GetExtension(destinationFile))
            {
                case InstallHelper.DllExtension:
                case InstallHelper.OcxExtension:
                    result = RegisterDll(destinationFile);
                    break;
                case InstallHelper.ExeExtension:
                    result = RegisterExe(destinationFile);
                    break;
                case InstallHelper.InfExtension:
                    result = RegisterInf(destinationFile);
                    break;
                default:
                    result.SetSucceeded();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Registers the inf.
        /// </summary>
        /// <param name="path">The path.</param>
        protected OperationResult RegisterInf(string path)
        {
            // InfRegArg and InfUnregArg take the .inf path as {0}; the path is passed unquoted.
            return this.RunProcess(InstallHelper.InfRegExe, String.Format(InstallHelper.InfRegArg, path));
        }

        /// <summary>
        /// Runs the process with the given arguments.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="arguments">The arguments.</param>
        protected OperationResult RunProcess(string fileName, string arguments)
        {
            OperationResult result = new OperationResult();

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = fileName;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    // Standard input is redirected but never written, so a child prompting for
                    // input reads nothing.
                    process.StartInfo.RedirectStandardInput = true;
                    process.Start();
                    // Waits with no timeout, so a child that never exits blocks the install; the
                    // exit code is not checked, so only a failure to start marks the result
                    // failed.
                    process.WaitForExit();
                    process.Close();
                }

                result.SetSucceeded();
            }
            catch (Exception ex)
            {
                result.SetFailed(LocalizationManager.localStrings.Installer_Error_ProcessFailed + ": " + fileName, ex);
            }

            return result;
        }

        /// <summary>
        /// Unregisters the DLL.
        /// </summary>
        /// <param name="path">The path.</param>
        protected OperationResult UnregisterDll(string path)
        {
            return this.RunProcess(RegSvr, String.Format("/u /s \"{0}\"", path));
        }

        /// <summary>
        /// Unregisters the EXE.
        /// </summary>
        /// <param name="path">The path.</param>
        protected OperationResult UnregisterExe(string path)
        {
            return this.RunProcess(path, InstallHelper.UnRegExeArg);
        }

        /// <summary>
        /// Unregisters the file.
        /// </summary>
        /// <param name="destinationFile">The destination file.</param>
        protected OperationResult UnregisterFile(string destinationFile)
        {
            OperationResult result = new OperationResult();
            switch (Path.GetExtension(destinationFile))
            {
                case InstallHelper.DllExtension:
                case InstallHelper.OcxExtension:
                    result = UnregisterDll(destinationFile);
                    break;
                case InstallHelper.ExeExtension:
                    result = UnregisterExe(destinationFile);
                    break;
                case InstallHelper.InfExtension:
                    result = UnregisterInf(destinationFile);
                    break;
                default:
                    result.SetSucceeded();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Unregisters the inf.
        /// </summary>
        /// <param name="path">The path.</param>
        protected OperationResult UnregisterInf(string path)
        {
            return this.RunProcess(InstallHelper.InfRegExe, String.Format(InstallHelper.InfUnregArg, path));
        }
        #endregion

        private void CreateShortcuts(List<ShortcutHelper.ShortcutData> shortCutData)
        {
            if (shortCutData != null)
            {
                foreach (ShortcutHelper.ShortcutData data in shortCutData)
                {
                    // Must make sure that directory exists first. A path without one (where the
                    // system names no such folder) is relative to the working directory.
                    string directory = Path.GetDirectoryName(data.ShortcutPath);
                    if (directory != string.Empty && !Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(data.ShortcutPath));
                        // The braces are logged literally; no directory name is filled in.
                        Log.Info("Successfully created directory {dir}");
                    }

                    try
                    {
                        ShortcutHelper.CreateShortcut(data);
                        Log.Info("Shortcut " + data.ShortcutPath + " successfully created");
                    }
                    catch
                    {
                        Log.Error("Shortcut " + data.ShortcutPath + " could not be created");
                        // The first shortcut that fails ends the loop, so later shortcuts are not
                        // attempted, while a directory creation failure above throws to
                        // PerformInstall instead.
                        return;
                    }
                }
            }
        }
    }
}
