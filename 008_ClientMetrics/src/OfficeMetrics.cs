/*
 * Runs two diagnostic scripts from the Tools folder of the install location, one after the other,
 * and uploads the log each one leaves. Each step waits for its process to exit before uploading.
 * Each step has its own try, so a failure in the first still lets the second run. The outer catch
 * means no exception ever reaches the caller.
 */
using ClientMetrics.MetricsAzureCalls;
using Obvorix.Common;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ClientMetrics
{
    public class OfficeMetrics
    {
        /// <summary>
        /// Runs the Office license and basic scan scripts and uploads their logs
        /// </summary>
        public async Task GetOfficeLogs(string testCenterID, int serverType)
        {
            try
            {
                string machineName = Environment.MachineName;
                string outPutFolderpath = Path.Combine(RegistryUtilities.CompassUninstallLocation, "Tools");
                // Keeps only letters, digits, '-' and '_' from the center ID, so "AB 12/x" becomes
                // "AB12x" and null becomes empty. The result is used in file names and in command
                // lines.
                string safeCenterID = new string((testCenterID ?? "").Where(c => char.IsLetterOrDigit(c) || c == '-' || c == '_').ToArray());

                string powerShellScript = Path.Combine(outPutFolderpath, "OfficeLicenses.ps1");
                // The log name joins machine name, center ID and suffix, such as
                // PC01_AB12x_OfficeLicenses.txt. The same name serves as the Out-File target and
                // the upload name.
                string officePrefixLog = machineName + $"_{safeCenterID}_OfficeLicenses.txt";
                string officeLogFullPath = Path.Combine(outPutFolderpath, officePrefixLog);
                try
                {
                    // No shell is used, so the pipe to Out-File is part of the PowerShell command
                    // text, and PowerShell itself writes the script output to the log path.
                    System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = "powershell.exe",
                        Arguments = "-NoProfile -ExecutionPolicy unrestricted \"" + powerShellScript + "\" | Out-File -FilePath \"" + officeLogFullPath + "\"",
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
                    };

                    System.Diagnostics.Process process = new System.Diagnostics.Process
                    {
                        StartInfo = processStartInfo
                    };

                    process.Start();
                    process.WaitForExit();
                    process.Close();
                    process.Dispose();

                    // The upload result is not checked here; a failure is only logged inside
                    // UploadCalls.
                    await UploadCalls.UploadOfficeCompatabilityFile(officeLogFullPath, officePrefixLog, serverType);
                }
                catch (Exception) { }

                try
                {
                    // cscript runs OfficeBasicScan.vbs with the Tools folder as its working
                    // directory and passes that folder and the cleaned center ID as arguments.
                    System.Diagnostics.Process processFour = new System.Diagnostics.Process
                    {
                        StartInfo = new System.Diagnostics.ProcessStartInfo
                        {
                            FileName = "cscript",
                            WorkingDirectory = outPutFolderpath,
                            Arguments = "OfficeBasicScan.vbs \"" + outPutFolderpath + "\" " + safeCenterID,
                            UseShellExecute = false,
                            WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                            CreateNoWindow = true
                        }
                    };
                    processFour.Start();
                    processFour.WaitForExit();
                    processFour.Close();
                    processFour.Dispose();
                    // The upload expects the script to have written
                    // machine_center_OfficeBasicScan.log in the Tools folder. A missing file makes
                    // the upload log an error and return false.
                    string scanLogPrefix = machineName + $"_{safeCenterID}_OfficeBasicScan.log";
                    await UploadCalls.UploadOfficeCompatabilityFile(Path.Combine(outPutFolderpath, scanLogPrefix), scanLogPrefix, serverType);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
