/*
 * Finds track files left under the Data folder and, for each one that passes PassesPrerequisites,
 * relaunches the driver with GetResults as its next command, then sends the results for upload.
 * Each file goes through PassesPrerequisites, GetHostDriver and ExecuteCommand, which starts a
 * local web server and a thread that runs the driver process. When that process exits,
 * DriverOnClose stops the server and calls ProcessResults, which builds the result record and
 * hands it to the update service. Per-file fields and ProcessCount are shared across these
 * threads, and the main loop polls ProcessCount so files are handled one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using log4net;
using Newtonsoft.Json;

namespace TorraVex.Logic
{
    public class ProcessIncompleteExamsUtility
    {
        /// <summary>
        /// The track file being handled; PassesPrerequisites and ProcessResults read it, and it is
        /// set to null in the obsolete-driver and empty-working-folder cases.
        /// </summary>
        private Common.FileTrack CurrentFileTrack { get; set; }
        private ILog Log = StaticsContainer.Log;

        private string NormalDriver = "WTD.Driver.exe";
        /// <summary>
        /// Lowest accepted driver file version; DriverFileIsNewer parses it with System.Version, so
        /// each of the four parts is compared as a number.
        /// </summary>
        private string MinVersion = "19.4.20.0";

        /// <summary>
        /// Recreated by each ExecuteCommand call and set in DriverOnClose when the driver process
        /// exits.
        /// </summary>
        private static ManualResetEvent driverProcessFinished;
        private ManualResetEvent ResultsThread = new ManualResetEvent(false);

        private string compassUrl = "";
        private string pathToDriver = "";
        /// <summary>
        /// Per-file completion counter: reset to 0 for each track file and raised on another thread
        /// by whichever path ends that file's processing.
        /// </summary>
        private int ProcessCount = 0;
        /// <summary>
        /// ADA flag of the current file; StartDriver appends /ada to the driver arguments when it
        /// is set.
        /// </summary>
        private bool isADA;

        private string consoleUninstallLocation = "";
        private string dataDirectory = "";
        /// <summary>
        /// Default upload folder; CleanIncompleteExams replaces it with Results\Upload under the
        /// install location.
        /// </summary>
        private string uploadDir = @"C:\Obvorix\Compass\Results\Upload";
        private string driverName = "";

        private string WTDMinVersion { get { return MinVersion; } }


        /// <summary>
        /// Only clears fields; the URL and folders are resolved later, in CleanIncompleteExams.
        /// </summary>
        public ProcessIncompleteExamsUtility()
        {
            pathToDriver = "";
            compassUrl = "";
            consoleUninstallLocation = "";
            driverName = "";
        }

        /// <summary>
        /// Resolves the URL and folders first, because the per-file steps and the driver thread
        /// read them from fields. Errors while listing, reading or parsing track files reach the
        /// outer handler and end the run; prerequisite and launch errors only skip that file.
        /// </summary>
        public void CleanIncompleteExams()
        {
            compassUrl = GetCompassUrl();
            Log.Info("CompassURL: " + compassUrl);

            consoleUninstallLocation = GetCompassUninstallLocation();
            Log.Info("Compass Uninstall Location: " + consoleUninstallLocation);

            // Track files are searched for in Data and all of its subfolders.
            dataDirectory = Path.Combine(consoleUninstallLocation, "Data");
            uploadDir = Path.Combine(consoleUninstallLocation, "Results", "Upload");

            try
            {
                var directory = new DirectoryInfo(dataDirectory);
                var myFile = directory.EnumerateFiles("*.track", SearchOption.AllDirectories);

                if (myFile.Count() > 0)
                {
                    foreach (var file in myFile)
                    {
                        // Reset before each file so the wait below ends only once this file's
                        // processing has been counted.
                        ProcessCount = 0;
                        string fileText = File.ReadAllText(file.FullName);
                        var FileTrack = JsonConvert.DeserializeObject<Common.FileTrack>(fileText);

                        driverName = NormalDriver;

                        isADA = FileTrack.ExamStartData.IsADAExam;

                        var currentPath = FileTrack.PathToWTD;

                        // PathToWTD may hold either the folder or the full executable path; the
                        // driver file name is appended only when it is absent, e.g. Drivers
                        // becomes Drivers\WTD.Driver.exe.
                        if (!FileTrack.PathToWTD.Contains(driverName))
                        {
                            currentPath = Path.Combine(FileTrack.PathToWTD, driverName);
                        }

                        // Set before PassesPrerequisites, which reads pathToDriver and
                        // CurrentFileTrack from fields rather than from parameters.
                        pathToDriver = currentPath;
                        CurrentFileTrack = FileTrack;

                        bool passes;
                        try
                        {
                            // Exceptions here, such as a missing driver file or an unparsable
                            // version string, skip only this file.
                            passes = PassesPrerequisites();
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Error checking prerequisites for file " + FileTrack.CandidateExamID, ex);
                            continue;
                        }

                        if (passes)
                        {
                            try
                            {
                                Log.Info("File " + FileTrack.CandidateExamID + " passes prerequisites.  Starting upload process for file " + FileTrack.CandidateExamID);


                                var testingCenterID = FileTrack.ExamStartData.CenterID;

                                var bridatorExamStart = FileTrack.ExamStartData;
                                // The driver is given the local server URL through the start data,
                                // which is the same URL passed on bridator command line.
                                bridatorExamStart.ProcessArguments = compassUrl;

                                var DriverManager = Obvorix.BusinessLogic.DriverManager.Instance;
                                var driverWrapper = DriverManager.AddDriver(FileTrack.PathToWTD, driverName);

                                // The host driver is stored in StaticsContainer before
                                // ExecuteCommand starts the server and the driver.
                                var driverModule = GetHostDriver(bridatorExamStart);
                                StaticsContainer.DriverModule = driverModule;

                                // Returns at once; the driver runs on its own thread, and
                                // completion is signalled only through ProcessCount.
                                ExecuteCommand();

                                // Blocks until ProcessResults counts this exam. A skipped upload,
                                // an early return or an error in ProcessResults still counts it.
                                while (ProcessCount < 1)
                                {
                                    // Polls every half second with no timeout, so the loop moves
                                    // on only when a completion path raises the count.
                                    Thread.Sleep(500);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors thrown before the wait, for instance from AddDriver or
                                // the server start, land here, and the loop goes on to the next
                                // file.
                                Log.Error("Error uploading exam during compass startup", ex);
                            }
                        }
                        else
                        {
                            Log.Info("File " + FileTrack.CandidateExamID + " does not meet prerequities");
                        }
                    }
                }
                else
                {
                    Log.Info("No Track files found");
                }
            }
            catch (Exception e)
            {
                Log.Error("Error searching for .Track Files", e);
            }

        }

        /// <summary>
        /// Converts the start data to the driver's format and fills in the current driver path,
        /// name, URL and upload folder, so it must run after those fields are set for this file.
        /// </summary>
        private HostDriver GetHostDriver(Obvorix.Data.ExamStartData examStartData)
        {
            var returnValue = new HostDriver();


            returnValue.StartExamData = JsonConverters.ConvertToSyderiaExamData(examStartData);
            returnValue.NextCommand = DataModel.DriverFunction.GetResults;
            returnValue.DriverPath = pathToDriver;
            returnValue.DriverName = driverName;
            returnValue.Url = compassUrl;
            returnValue.UploadDirectory = uploadDir;

            return returnValue;
        }

        private string GetCompassUrl()
        {
            compassUrl = "http://localhost:3581/";

            var uri = new Uri(compassUrl);
            var availablePort = PortUtilities.GetNextAvailablePort(uri.Host, uri.Port);

            var uriBuilder = new UriBuilder(uri);
            uriBuilder.Port = availablePort;

            compassUrl = uriBuilder.Uri.ToString();

            return compassUrl;
        }

        /// <summary>
        /// Falls back to the process's current directory when the registry value is null or empty,
        /// so Data and Results\Upload are then resolved relative to it.
        /// </summary>
        private string GetCompassUninstallLocation()
        {
            var returnValue = Obvorix.Common.RegistryUtilities.ConsoleUninstallLocation;

            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = Environment.CurrentDirectory;
            }

            return returnValue;
        }

        /// <summary>
        /// Three outcomes: an obsolete driver or an empty working folder calls DeleteStateFile and
        /// returns false; no working file naming the candidate exam returns false but leaves the
        /// track file; otherwise ShouldUpload decides.
        /// </summary>
        private bool PassesPrerequisites()
        {
            Log.Info("Checking version of Wtd.Driver.exe in " + pathToDriver);

            // Throws if the driver file is missing; the caller then logs it and moves on to the
            // next track file.
            var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(pathToDriver);

            if (DriverFileIsNewer(versionInfo.FileVersion, WTDMinVersion))
            {
                Log.Info("Obsolete driver found, version: " + versionInfo.FileVersion + ".  Deleting " + CurrentFileTrack.CandidateExamID);
                CurrentFileTrack.DeleteStateFile(Log);
                CurrentFileTrack = null;
                return false;
            }
            else
            {
                //do files exist in the driver working directory that match the CandidateExamID?
                var folder = Path.GetDirectoryName(pathToDriver);
                // The working folder sits next to the driver executable; Directory.GetFiles throws
                // if it does not exist, and the caller catches that.
                var wtdWorkingDirectory = Path.Combine(folder, "working");
                string[] fileArray = Directory.GetFiles(wtdWorkingDirectory);

                var hasMatch = false;

                if (fileArray.Length > 0)
                {
                    foreach (var file in fileArray)
                    {
                        // Substring match on the full path, so the ID can match in a folder name
                        // as well as a file name; scanning continues after a hit.
                        if (file.Contains(CurrentFileTrack.CandidateExamID))
                        {
                            hasMatch = true;
                        }
                    }
                }
                else
                {
                    //no files in the working directory...odd...kind of looks like a driver crashed
                    //delete ".track"
                    Log.Info("There are no files in the working directory at " + wtdWorkingDirectory);
                    CurrentFileTrack.DeleteStateFile(Log);
                    CurrentFileTrack = null;
                    return false;
                }

                // The track file is kept in this case, so a later run finds it again.
                if (!hasMatch)
                {
                    Log.Info("There are no files in the working directory that match the candidate exam id. " + CurrentFileTrack.CandidateExamID);
                    return false;
                }
                else
                {
                    Log.Info("Checking ShouldUpload for file " + CurrentFileTrack.CandidateExamID);

                    if (CurrentFileTrack.ShouldUpload())
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns true when the required version is greater than the file's version, meaning the
        /// installed driver is older than the minimum; equal versions return false.
        /// </summary>
        private bool DriverFileIsNewer(string clientFileVersion, string driverFileVersion)
        {
            var clientVersion = new Version(clientFileVersion);
            var requiredVerison = new Version(driverFileVersion);

            if (requiredVerison > clientVersion)
            {
                //the driver is obsolete
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts the local server at the current URL and recreates the exit event, then launches
        /// the driver on a new thread, so the server is up before the driver is handed that URL.
        /// </summary>
        private void ExecuteCommand(bool cleanup = false)
        {
            NancyMethods.StartNancy(compassUrl, Log);
            driverProcessFinished = new ManualResetEvent(false);

            // A foreground thread, the Thread default, so it keeps the process alive while the
            // driver runs.
            Thread thread = new Thread(StartDriver);
            thread.Start();
        }

        private void StartDriver()
        {

            string fullPath = compassUrl;
            if (isADA)
                fullPath += @" /ada";

            Log.Info("Starting process at " + pathToDriver + " with Url " + fullPath);

            ProcessStartInfo startInfo = new ProcessStartInfo(pathToDriver, fullPath);
            // EnableRaisingEvents is needed for Exited to fire; DriverOnClose then runs on a
            // thread-pool thread, not on this one.
            Process driverProcess = new Process { StartInfo = startInfo, EnableRaisingEvents = true };
            driverProcess.Exited += new EventHandler(DriverOnClose);
            try
            {
                driverProcess.Start();
            }
            catch (Exception e)
            {
                // A driver that never starts never exits either: the file counts as done so the
                // wait in CleanIncompleteExams ends.
                Log.Error("Error starting the driver at " + pathToDriver, e);
                ProcessCount++;
                return;
            }

            // Blocks this thread until exit; results are handled in the Exited handler, not after
            // this call.
            driverProcess.WaitForExit();
        }

        /// <summary>
        /// Stops the server before handling results; if ProcessResults throws, ProcessCount is
        /// still raised so the main loop is released.
        /// </summary>
        private void DriverOnClose(object sender, EventArgs e)
        {
            Log.Info("Driver process has exited. Stopping server.");
            driverProcessFinished.Set();
            NancyMethods.StopNancy();

            try
            {
                ProcessResults();
            }
            catch (Exception ex)
            {
                Log.Error("Error processing results after driver exit", ex);
                ProcessCount++;
            }

        }


        /// <summary>
        /// Calls DeleteStateFile before anything that can fail, so it runs even when no results
        /// follow. Each exit path raises ProcessCount once, and exceptions propagate to
        /// DriverOnClose, which counts them instead.
        /// </summary>
        private void ProcessResults()
        {
            Log.Info("Starting results process for file " + CurrentFileTrack.CandidateExamID);

            Log.Info("Deleting track file for " + CurrentFileTrack.CandidateExamID);
            CurrentFileTrack.DeleteStateFile(Log);

            var driverModule = DriverModule.Driver;
            // A null driver module ends processing with the file counted.
            if (driverModule == null) { ProcessCount++; return; }


            if (driverModule.ResultData != null)
            {
                Log.Info("Preparing NOINCO files for upload");

                // ProcessExamResults copies ResultData into EssentialData and SupplementalData;
                // the identity fields below then overwrite those values from the track file's
                // start data.
                var processedResults = this.ProcessExamResults(driverModule, OperationResult.CreateSuccessResult(driverModule.ResultData));

                var theResults = (Obvorix.Data.ExamResults.DriverExamResultData)processedResults.ResultValue;
                // Int32.Parse throws on a non-numeric CandidateID; DriverOnClose catches and
                // counts it.
                theResults.ExamResultData.EssentialData.CandidateID = Int32.Parse(CurrentFileTrack.CandidateID);
                theResults.ExamResultData.EssentialData.TestingCenterID = CurrentFileTrack.ExamStartData.CenterID;
                theResults.ExamResultData.EssentialData.ExamFormID = CurrentFileTrack.ExamStartData.ExamFormID.ToString();
                theResults.ExamResultData.EssentialData.ExamVersionID = CurrentFileTrack.ExamStartData.ExamVersionID;
                theResults.ExamResultData.EssentialData.NDAAccepted = true;
                theResults.ExamResultData.EssentialData.ProgramID = CurrentFileTrack.ExamStartData.ExternalProgramID.Value;
                theResults.ExamResultData.EssentialData.CompassInitiatedUpload = true;
                // GetVersionInfo throws if the DLL is missing from the registry's install folder.
                theResults.ExamResultData.SupplementalData.ConsoleBuildVer = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(RegistryUtilities.CompassUninstallLocation, "Obvorix.Common.dll")).FileVersion;
                theResults.ExamResultData.SupplementalData.ConsoleBuildLang = CurrentFileTrack.ExamStartData.Language;
                theResults.ExamResultData.SupplementalData.IsADA = CurrentFileTrack.ExamStartData.IsADAExam;

                // The driver has exited by now, so its files are waited for a minute at most, polling
                // every 5 seconds.
                for (int wait = 0; !driverModule.FilesReady && wait < 12; wait++)
                {
                    Thread.Sleep(5000);
                }

                // Processing goes on after the wait even if FilesReady is still false; each listed
                // name is placed in the upload folder and tagged as an exam log.
                if (driverModule.ExamFiles != null)
                {
                    foreach (var file in driverModule.ExamFiles)
                    {
                        var fileResult = new ExamResultFileData();
                        fileResult.ExamResultFileName = System.IO.Path.Combine(uploadDir, file);
                        fileResult.ExamResultFileType = ExamResultFileTypes.ExamLog;

                        theResults.ExamResultFiles.Add(fileResult);
                    }
                }
                //AddExamLog
                string logPath = System.IO.Path.Combine(uploadDir, $"{theResults.ExamResultData.EssentialData.CandidateExamID.ToString()}.log");
                // The candidate exam's log, e.g. 12345.log in the upload folder for exam ID 12345,
                // is attached only if the file exists.
                if (System.IO.File.Exists(logPath))
                {
                    var fileResult = new ExamResultFileData();
                    fileResult.ExamResultFileName = logPath;
                    fileResult.ExamResultFileType = ExamResultFileTypes.ExamLog;

                    theResults.ExamResultFiles.Add(fileResult);
                }


                // A service that is neither running nor starting gets one restart, then is checked
                // again; if it is still down, the results are logged as not uploaded.
                if (!UpdateServiceHandler.IsUpdateServiceRunningOrStarting(true))
                {
                    Log.Info("Update Service is not running before exam upload, attempting to restart service");
                    UpdateServiceHandler.RestartUpdateService();
                }

                if (UpdateServiceHandler.IsUpdateServiceRunning(true))
                {
                    Log.Info("About to call UpdateServicesAPI.UploadExamResult");
                    // The upload runs as a task that is not awaited; the count rises at once, so
                    // the next track file can start before this upload ends.
                    _ = System.Threading.Tasks.Task.Factory.StartNew(() => UpdateServicesAPI.UploadExamResult(theResults));
                    ProcessCount++;
                }
                else
                {
                    Log.Error("Update Service is not running; exam results were not uploaded.");
                    ProcessCount++;
                }
            }
            else
            {
                Log.Error("Calling GetResults resulted in null ExamResultData.  Cannot upload/clean exam data.");
                ProcessCount++;

            }
        }

        /// <summary>
        /// On success, converts the result value into EssentialScoringData and SupplementalData
        /// through a runtime-bound ToObject call and wraps both as a success result; a failed input
        /// is returned unchanged. A value without a matching ToObject method throws a runtime
        /// binder exception.
        /// </summary>
        private OperationResult ProcessExamResults(object UseDriverWrapperManager, OperationResult result)
        {
            CandidateResults candidateResults = new CandidateResults();

            if (result.Succeeded)
            {
                DriverExamResultData driverExamResultData = null;
                driverExamResultData = new DriverExamResultData();
                var resultValue = result.ResultValue;
                ExamResultData examResultData = new ExamResultData();
                examResultData.EssentialData = ((dynamic)resultValue).ToObject<EssentialScoringData>();
                examResultData.SupplementalData = ((dynamic)resultValue).ToObject<SupplementalData>();
                driverExamResultData.ExamResultData = examResultData;

                if (driverExamResultData != null)
                {
                    return OperationResult.CreateSuccessResult(driverExamResultData);
                }
                else
                {
                    return OperationResult.CreateFailedResult(candidateResults);
                }
            }

            return result;
        }
    }
}
