using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Enums;
using Obvorix.Drivers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Obvorix.BusinessLogic
{
    //Summary
    // This is a Singleton design pattern for managing Drivers.
    public sealed class DriverManager
    {
        public enum ExamEngineTypes
        {
            BRIDATOR = 2,
            SkillCheck = 3,
            Summit = 4,
            Phoenix = 5,
            MeasureUp = 6,
            ObvorixDr = 7,
            BRIDATOR_ITD = 8
        }

        /// <summary>Reference to the logger</summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(DriverManager));

        //Singleton pattern means only 1 instance in memory for the duration of this instances life.

        /// <summary>Retrieve static Instance to Singleton</summary>
        public static DriverManager Instance { get; } = new DriverManager();

        private DriverManager() { }

        /// <summary>
        /// Retrieves the list of Drivers that are in use
        /// </summary>
        public List<dynamic> Drivers => ApiServerHost.Drivers;

        /// <summary>
        /// This method adds the driver to wrapper and to the list of Drivers.
        /// </summary>
        public BRIDATORDriverWrapperManager AddDriver(string driverPath, string driverFileName)
        {
            // Only one BRIDATORDriverWrapperManager is ever kept. A second call returns the first
            // wrapper and ignores the new driverPath and driverFileName.
            if (Instance.Drivers.Exists(m => m is BRIDATORDriverWrapperManager))
                return Instance.Drivers.First(driver => driver is BRIDATORDriverWrapperManager);
            else
            {
                // The wrapper is built from the joined uninstall-location path, but DriverPath
                // keeps the relative value that was passed in.
                var newBRIDATORDriverWrapperManager = new BRIDATORDriverWrapperManager(InputOutputOperations.CombinePaths(
                                                   RegistryUtilities.ConsoleUninstallLocation, driverPath),
                                                   driverFileName)
                {
                    DriverDisplayName = "BRIDATOR",
                    DriverVersionInfo = GetFileVersion(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverPath), driverFileName),
                    DriverPath = driverPath
                };
                Instance.Drivers.Add(newBRIDATORDriverWrapperManager);
                return newBRIDATORDriverWrapperManager;
            }
        }

        /// <summary>
        /// This method adds the driver to wrapper and to the list of Drivers.
        /// </summary>
        public HostDriver AddDriver(int engineid, string driverPath, string driverFileName, string driverContentPath)
        {
            if (string.IsNullOrEmpty(driverPath) || string.IsNullOrEmpty(driverFileName)) return null;

            //Fully qualify the full path to this folder name;
            driverPath = Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverPath);

            // driverPath is fully qualified above, so the match is on engine id plus the absolute
            // folder. The same engine in two folders gives two HostDriver entries, and calling
            // again with the same pair returns the existing one.
            if (!Instance.Drivers.Exists(driver => driver is HostDriver && driver.ExamEngine == engineid && driver.DriverPath == driverPath))
            {
                //This checks to see if the DnR.exe/WTD.exe exists in this folder
                if (!File.Exists(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverPath, driverFileName)))
                {

                    Log.Info("Could not find the driver file " + driverFileName + " located in " +
                             Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverPath));
                    return null;
                }

                //else if all is well then create a new HostDriver
                var driver = new HostDriver
                {
                    DriverPath = driverPath,
                    DriverName = driverFileName,
                    TutorialsSiteApplicationXPathValue = "/Tutorials",
                    DriverExamContentPath = driverContentPath,
                    TutorialsPhysicalFolderName = InputOutputOperations.CombinePaths("RES", "Tutorials"),
                    UploadDirectory = TELBEZOApplicationSettings.Instance.TELBEZOExamResultUploadDirectory,
                    ExamEngine = engineid,
                    RunProcess = true,
                    DriverDisplayName = driverPath.Contains("DnR") ? "DnR" : driverPath.Contains("WTD") ? "WTD" : string.Empty,
                    DriverVersionInfo = GetFileVersion(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverPath), driverFileName) //returns the product version of the driver.
                };
                try
                {
                    Instance.Drivers.Add(driver);
                    return driver;
                }
                catch (Exception e)
                {
                    Log.Error("Exception adding a driver to our list of Drivers. Most likely a threading issue.", e);
                } //Could potentially be a threading issue. 

            }
            // Reached when the driver already existed or when Add threw. After a failed Add this
            // returns null unless an equal driver is already in the list.
            return Instance.Drivers.FirstOrDefault(driver => driver is HostDriver
                                                             && driver.ExamEngine == engineid
                                                               && driver.DriverPath == driverPath);
        }

        /// <summary>
        /// This method takes in a CompassRegistration object and a path of an exam.  It will read through the
        /// folder and find the zip files for the exam and proceed to decompress the .zip files to their proper directories.
        /// </summary>
        /// <param name="registration">CompassRegistration object</param>
        /// <param name="path">string object</param>
        /// <returns>Bool object</returns>
        public bool UnzipAllZipFiles(CompassRegistration registration, string path)
        {
            //If the path isn't good, return false.
            if (!Directory.Exists(path)) return false;

            //If there is a version of the app with the data zip and the version of the app selected matches, 
            //return it - this should be the case most of the time.
            string[] zipFiles;
            if (!string.IsNullOrEmpty(registration.AppVersionSelected))
            {
                string examCode = new DirectoryInfo(path).Name;
                // The archive name is built from the folder's own name. For folder "AB-100" and
                // version "2" it looks for "AB-100_2_DATA.zip". Only that one archive is extracted
                // on this path.
                string filePathToTest = path + "\\" + examCode + "_" + registration.AppVersionSelected + "_DATA.zip";
                if (File.Exists(filePathToTest))
                {
                    //If the files exists, unzip it and return true; 
                    IonicZipUtilities.ExtractZipFiles(filePathToTest, path, null, true);
                    return true;
                }
            }

            //If we've made it to this point, the correct zip file doesn't exist.  This means we should return
            //all of the zip files and decompress each of them.
            zipFiles = Directory.GetFiles(path, "*.zip");
            //if there are no zip files, return false
            if (zipFiles.Length == 0)
                return false;

            //now unzip however many zip files we found.
            foreach (string t in zipFiles)
            {
                try
                {
                    IonicZipUtilities.ExtractZipFiles(t, path, null, true);
                }
                catch (Exception e)
                {
                    // Stops at the first archive that fails. Archives already extracted stay on
                    // disk.
                    throw new Exception("Unable to Unzip file " + t + ".  Error: " + e.Message + "/r/n", e);
                }
            }

            //return true when finished.
            return true;
        }

        public void CleanUpDataDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                throw new ArgumentException("Path " + path + " does not exist.  Unable to clean up zip files");
            }

            //Find all of the zip files in the path and call delete on all the files in that directory with an exclusion
            DeleteFilesInDirectory(path, Directory.GetFiles(path, "*.zip"));
        }

        /// <summary>
        /// This method will remove all individual files in a given path EXCEPT those that are sent in on the exclusionList.
        /// </summary>
        /// <param name="path">A string that points to a directory</param>
        /// <param name="exclusionList">A string array that are individual file fulls paths to exclude from deletion</param>
        private void DeleteFilesInDirectory(string path, string[] exclusionList = null)
        {
            var result = Directory.GetFiles(path);

            // Matching is exact, case-sensitive string comparison of full paths as returned by
            // Directory.GetFiles.
            if (exclusionList != null)
                result = result
                    .Where(item => !exclusionList
                    .Contains(item)).ToArray();

            string errMsg = "";

            foreach (var file in result)
            {
                try
                {
                    // Clears read-only and other attributes first, because File.Delete fails on a
                    // read-only file.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                catch (Exception err)
                {
                    // Errors are collected so that one locked file does not stop the rest being
                    // deleted. A single exception listing every failure is thrown at the end.
                    errMsg += "Error Deleting File " + file + ".  " + err.Message + Environment.NewLine;
                }
            }
            if (!string.IsNullOrEmpty(errMsg))
                throw new Exception(errMsg);
        }


        public void GetDrivers()
        {
            foreach (var m in Instance.Drivers)
            {

                //Only start a driver that exists and is set to run.
                try
                {
                    // Entries are dynamic, so RunProcess and NextCommand are resolved at run time.
                    // A driver without these members throws here and is only logged.
                    if (m != null && m.RunProcess)
                    {
                        // The command must be set before SaveStartDriver so that the started
                        // driver's first command is GetExamsAvailable.
                        m.NextCommand = DriverFunction.GetExamsAvailable;  //The next command is GetExams

                        ApiServerHost.SaveStartDriver(m);
                    }
                }
                catch (Exception e)

                {


                    string message = string.Format("Cannot start Driver: {0} as {1}", m?.DriverName ?? "null", e.Message);
                    Log.Info(message);
                }

            }
        }


        public void AreExamsAvailable()
        {
            //Let every host driver check which exams are available to it.
            foreach (var t in Instance.Drivers)
            {
                if (t is HostDriver)
                {
                    ExamTrace.IsExamAvailable(t);
                }
            }
        }

        public void AddExamsToDrivers(dynamic examVersions)
        {

            foreach (var t in examVersions)
            {
                //Engine 2 is not handled here.
                if (t.ExamEngineID != 2)
                {
                    //Find the host driver for this exam engine and bridator file path.
                    var hostDriver = GetHostDriver(t.ExamEngineID, t.ExamEngineFilePath);

                    //If the driver was found, add this exam to bridator list.
                    if (hostDriver != null)
                    {
                        AddToDriverExamsAvailableList(hostDriver, t.ExamFileRunFrom);
                    }
                }
            }
        }

        //This method finds the driver for the engine whose path ends with the given engine file path.
        private static HostDriver GetHostDriver(int engineID, string engineFilePath)
        {
            // The match uses a case-insensitive suffix of the absolute DriverPath. Every list
            // entry must expose ExamEngine and DriverPath, and the first match wins.
            return Instance.Drivers.FirstOrDefault(m => m.ExamEngine == engineID &&
                                            m.DriverPath.ToString().EndsWith(engineFilePath, StringComparison.InvariantCultureIgnoreCase)
                                            );
        }

        //Made private so that exams are only added to a driver in a controlled fashion.
        private static void AddToDriverExamsAvailableList(HostDriver driver, string examFile)
        {
            //if the list of exams in available doesn't contain the exam file, add it.
            if (!driver.ExamsAvailable.Exams.ContainsKey(examFile))
            {
                // A newly added exam starts with the value false.
                driver.ExamsAvailable.Exams.Add(examFile, false);
            }

        }

        //This method cycles through the drivers and cleans up after them.
        public void CleanupAfterDrivers()
        {
            StringBuilder driverCleanupErrors = new StringBuilder();
            // Drivers are started and given GetExamsAvailable before the cleanup pass.
            GetDrivers();

            foreach (var m in Instance.Drivers)
            {
                //Skip empty entries in the list.
                if (m != null)
                {

                    // HostDriver entries are skipped. Only the other drivers, such as the wrapper,
                    // run PerformCleanUp.
                    if (!(m is HostDriver))
                    {
                        OperationResult result = m.PerformCleanUp();
                        if (result.IsNullOrFailed())
                            driverCleanupErrors.AppendLine("Driver '" + m.GetDriverType().ToString() + "' failed in PerformCleanup with error: " + result.ResultValue.ToString());
                    }
                    // Errors accumulate and are not cleared, so after the first failure the whole
                    // text is logged again for every later non-null driver.
                    if (!string.IsNullOrEmpty(driverCleanupErrors.ToString()))
                        Log.Info("Error cleaning up after a driver.\r\n" + driverCleanupErrors);
                }


            }
        }

        //This method gets the current versions of the console/wrapper and drivers
        public Dictionary<string, string> GetVersionInfo()
        {
            var VersionDetails = new Dictionary<string, string>();

            //Get versions of Drivers, this is assuming that only one of each exists at a time.
            foreach (var m in Instance.Drivers)
                VersionDetails[m.DriverDisplayName ?? string.Empty] = m.DriverVersionInfo;
            //Get version of Console
            var assemblyInfo = Assembly.GetAssembly(typeof(DriverManager));
            // Add throws if a driver's display name is "Console".
            VersionDetails.Add("Console", assemblyInfo.GetName().Version.ToString());
            return VersionDetails;
        }

        //This method uses the driver's path to get version info about the driver.
        private string GetFileVersion(string driverpath, string driverFileName)
        {
            string fileVersion = "";
            if (File.Exists(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverpath, driverFileName)))
            {
                // Path.Combine drops the earlier parts when a later one is rooted, so the
                // already-rooted driverpath passed by both AddDriver overloads is kept and
                // ConsoleUninstallLocation is ignored. A file with no product version resource
                // gives null here, which also reports "Not Installed".
                fileVersion = FileVersionInfo.GetVersionInfo(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, driverpath, driverFileName)).ProductVersion;
            }
            else
            {
                fileVersion = null;
            }
            // A missing file yields "Not Installed" rather than null.
            return fileVersion ?? "Not Installed";
        }

    }
}
