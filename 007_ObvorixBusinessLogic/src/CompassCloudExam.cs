/*
 * Launches a Compass Cloud exam in one of two ways, chosen by whether a delivery URL is supplied.
 * Without a URL it fetches exam details from the console API and writes the test center and
 * language into the shared application settings. It then updates the exam package if needed,
 * registers and checks the exam driver, kills any processes that diagnostics report, launches
 * through the exam manager and uploads logs. With a URL it only posts that URL to the console's
 * launch endpoint. Any exception is logged and recorded as a failed launch state, and an empty
 * response is returned.
 */
using Obvorix.Common;
using Obvorix.Common.Web;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.Exams;
using Obvorix.Data.CandidateExam;
using Obvorix.Drivers;
using Obvorix.Lockdown;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Has no instance state; the only field is the static logger, so separate instances behave the
    /// same.
    /// </summary>
    public class CompassCloudExam : ICompassCloudExam
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(CompassCloudExam));
        public CompassCloudExam()
        {

        }
        /// <summary>
        /// A null or whitespace deliveryUrl selects the full local launch. Only that path returns
        /// the exam manager's response. A non-blank autodeskVersion turns on the AutoDesk option
        /// and is passed to diagnostics.
        /// </summary>
        public LaunchExamResponse LaunchExam(int candidateExamId, string autodeskVersion, string deliveryUrl)
        {
            Log.Info(string.Format("Begining LaunchExam process for CandidateExamId: {0}", candidateExamId));
            // Starts as an empty object rather than null. If the portal fetch throws, the catch
            // block's chain then finds null ExamVersions and falls back to an empty string.
            var examInfo = new CompassCloudLaunchExamInfo();
            // Computed before the try so the catch block can tell which path failed and upload
            // error files only for the local launch.
            bool isVmExamLaunch = string.IsNullOrWhiteSpace(deliveryUrl);
            try
            {
                if (isVmExamLaunch)
                {
                    //1. Get exam details from portal
                    examInfo = GetExamInfoFromPortal(candidateExamId);
                    // Only the first entries are used here. GetExamInfoFromPortal has already
                    // thrown if either list is null or empty, so indexing with [0] cannot go out
                    // of range.
                    var candidateExam = examInfo.CandidateExam[0];
                    var examVersion = examInfo.ExamVersions[0];

                    //2. Set current test center and language settings
                    SetCurrentTestCenter(candidateExam.TestingCenterID);
                    SetCurrentLanguage(candidateExam.LanguageCode.ToString());

                    //3. Update exam as needed
                    UpdateExam(examVersion.PackageID);

                    //4. Add exam driver
                    var driver = AddDriver(examVersion);

                    //5. Run diagnostics
                    var diagnostics = TELBEZOExamManager.Instance.RunDiagnostics(examVersion.ExamVersionID, autodeskVersion, candidateExam.LanguageCode.ToString());
                    // Processes found by diagnostics are killed by name and the launch continues,
                    // instead of being stopped.
                    if (diagnostics.Processes.Count > 0)
                    {
                        Log.Warn("Running processes detected during CC exam launch diagnostics. processes=" + Newtonsoft.Json.JsonConvert.SerializeObject(diagnostics.Processes));
                        Log.Info("KillProcesses started.");
                        TELBEZODiagnostics.KillProcesses(diagnostics.Processes.Select(p => p.Name));
                        Log.Info("KillProcesses finished.");
                    }
                    else
                    {
                        Log.Info("No running processes detected during diagnostics.");
                    }

                    //6. Launch the exam
                    var examRegistration = new Obvorix.Data.CandidateExam.CompassRegistration
                    {
                        CandidateExam = examInfo.CandidateExam,
                        ExamVersion = examInfo.ExamVersions,
                        AppVersionSelected = autodeskVersion,
                        CompassOptions = !string.IsNullOrWhiteSpace(autodeskVersion) ? (long)CompassOptionType.AutoDesk : (long)CompassOptionType.None
                    };
                    // The full candidate exam and exam version lists go into the registration, not
                    // just the first entries read above.
                    var launchResponse = TELBEZOExamManager.Instance.LaunchExam(examRegistration, driver, false, null);

                    //7. Upload all logs to cloudwatch.
                    UpdateServicesAPI.UploadAllFiles();
                    // The success state is recorded only after the log upload. If the upload
                    // throws, the catch block records a failure instead, even though the exam was
                    // launched.
                    global::Common.Logging.CompassStateOnVmLogger.Log(global::Common.Logging.CompassState.LAUNCH_ITD_SUCCEEDED, null);

                    return launchResponse;

                }
                else
                {
                    // Trigger launch process for Compass Cloud exam on BELDEZO/ITD.
                    LaunchITDExam(deliveryUrl, candidateExamId);
                }
                // The console path has no launch result of bridator own, so an empty response is
                // returned, the same as on failure.
                return new LaunchExamResponse();
            }
            catch (Exception ex)
            {
                Log.Error("Failed during CompassCloud Launch Exam: " + ex.Message, ex);
                if (isVmExamLaunch)
                {
                    // Holds the first exam version's engine file path. It is empty when the portal
                    // fetch failed before any versions were known.
                    string lockFileContents = examInfo?.ExamVersions?.FirstOrDefault()?.ExamEngineFilePath ?? string.Empty;
                    UpdateServicesAPI.UploadErrorLogs(TELBEZOExamManager.Instance.TempErrorFiles(candidateExamId.ToString(), lockFileContents));
                }

                // Recorded on both paths, with the full exception text, including stack trace, as
                // detail.
                global::Common.Logging.CompassStateOnVmLogger.Log(global::Common.Logging.CompassState.LAUNCH_ITD_FAILED, ex.ToString());
                return new LaunchExamResponse();
            }
        }

        /// <summary>
        /// Returns exam info only when both lists are non-empty. A null API result, a non-zero
        /// error code, missing lists or empty lists all end in the same exception, which LaunchExam
        /// catches.
        /// </summary>
        private CompassCloudLaunchExamInfo GetExamInfoFromPortal(int candidateExamId)
        {
            CompassCloudLaunchExamInfo examInfo = null;
            Log.Info(string.Format("Retrieving exam details from Portal for CandidateExamId: {0}", candidateExamId));
            var apiResult = ConsoleAPI.GetCompassCloudLaunchExamInfo(candidateExamId);
            if (apiResult != null && apiResult.StatusInfo.ErrorCode == 0)
            {
                // Cast to CompassCloudLaunchExamInfo type
                examInfo = apiResult.Data.ToObject<CompassCloudLaunchExamInfo>();
            }
            // A single check covers every failure case: examInfo stays null unless the API call
            // succeeded, and the null-conditional makes that case true here.
            if (examInfo?.ExamVersions == null || examInfo.ExamVersions.Count == 0
                || examInfo.CandidateExam == null || examInfo.CandidateExam.Count == 0)
            {
                throw new Exception(string.Format("Failed to get exam info from portal for Compass Cloud exam. CandidateExamId: {0}", candidateExamId));
            }

            return examInfo; ;
        }

        private void LaunchITDExam(string launchUrl, int candidateExamId)
        {
            // The SAK property is set just for the one log entry that contains the delivery URL.
            // It is removed straight after so later entries on this logical thread do not carry
            // it.
            log4net.LogicalThreadContext.Properties["SAK"] = true;
            Log.Info(string.Format("Writing delivery url for BELDEZO/ITD launch. DeliveryURL={0}, CandidateExamID={1}", launchUrl, candidateExamId));
            log4net.LogicalThreadContext.Properties.Remove("SAK");
            // Serialized as a JSON object with a single DeliveryURL field. The Post result is
            // ignored, so only an exception signals a failed request.
            var body = new
            {
                DeliveryURL = launchUrl
            };
            var client = new Client(RegistryUtilities.ConsoleUrl, "Console/UI/LaunchCompassCloudExam", null, null);
            client.Post(JSONMethods.SerializeObject(body));
        }

        /// <summary>
        /// A new role object replaces the current test center, so any other fields of a previously
        /// set role are not kept. For example, id 42 gives "42" for both IDs.
        /// </summary>
        private void SetCurrentTestCenter(int testCenterId)
        {
            Log.Info(string.Format("Setting current Test Center to TestCenterId: {0}.", testCenterId));
            // The test center ID is used both as the Obvorix ID and the customer ID.
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter =
                new TELBEZORole
                {
                    ObvorixID = testCenterId.ToString(),
                    CustomerID = testCenterId.ToString()
                };
        }

        private void SetCurrentLanguage(string languageCode)
        {
            Log.Info("Setting Language code to " + languageCode + ".");
            // Overwrites the language in the shared system configuration, which stays in effect
            // for later code in the process.
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = languageCode;
        }

        /// <summary>
        /// The service reply is parsed as a JSON boolean. A reply that is not "true" or "false"
        /// makes deserialization throw, which fails the whole launch through LaunchExam's catch.
        /// </summary>
        private void UpdateExam(string examPackageID)
        {
            // isExamUpdateAvailable returns a boolean stating if exam is not up-to-date
            dynamic isUpdateAvailable = Newtonsoft.Json.JsonConvert.DeserializeObject<bool>(UpdateServicesAPI.IsExamUpdateAvailable(examPackageID));
            Log.Info(string.Format("Update available for {0} and bridator dependencies: {1}", examPackageID, isUpdateAvailable));

            if (isUpdateAvailable)
            {
                Log.Info("Updating package " + examPackageID + " and bridator dependencies.");
                UpdateServicesAPI.DownloadPackage(new List<string> { examPackageID }, false, true);
            }
        }

        /// <summary>
        /// Registers the driver, then checks two things: that the engine file exists under the
        /// console install location, and that some registered driver's DriverPath matches the
        /// engine directory. Either failure throws.
        /// </summary>
        private HostDriver AddDriver(ExamVersion examVersion)
        {
            Log.Info("Adding exam driver");
            var driver = DriverManager.Instance.AddDriver(examVersion.ExamEngineID, examVersion.ExamEngineFilePath,
                examVersion.ExamEngineFileName, examVersion.ExamFilePath);
            // For example, install location C:\X, engine path Engines\A and file a.exe make this
            // check C:\X\Engines\A\a.exe. If the engine path is rooted, Path.Combine drops the
            // install location.
            if (!File.Exists(
                Path.Combine(RegistryUtilities.ConsoleUninstallLocation, examVersion.ExamEngineFilePath, examVersion.ExamEngineFileName)))
            {
                throw new Exception("Could not find the driver file " + examVersion.ExamEngineFileName
                                                                      + " located in " +
                                                                      Path.Combine(
                                                                          RegistryUtilities.ConsoleUninstallLocation,
                                                                          examVersion.ExamEngineFilePath));
            }

            // Compares the engine directory, not the file path, against each driver's DriverPath,
            // ignoring case with invariant culture rules.
            if (!DriverManager.Instance.Drivers.Any(d => Path.Combine(RegistryUtilities.ConsoleUninstallLocation,
                                                             examVersion.ExamEngineFilePath)
                                                         .Equals(d.DriverPath, StringComparison.InvariantCultureIgnoreCase)))
                throw new Exception("Unable to detect " + examVersion.ExamEngineFileName +
                                    " installed on this machine at this time.");

            return driver;
        }
    }

    /// <summary>
    /// Filled from the portal's data payload by matching property names. Callers rely on
    /// GetExamInfoFromPortal to ensure both lists are non-empty.
    /// </summary>
    public class CompassCloudLaunchExamInfo
    {
        public List<CompassCandidateExam> CandidateExam { get; set; }
        public List<ExamVersion> ExamVersions { get; set; }
    }
}
