using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using Obvorix.Data.Exams;
using Obvorix.Drivers;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Runs exams through the registered drivers (DriverManager): tells what is installed and
    /// available, starts a driver with the candidate's start data (ExamTrace, DriverDataGenerator)
    /// and uploads what the driver hands back (ConsoleAPI).
    /// </summary>
    public sealed class TELBEZOExamManager
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TELBEZOExamManager));

        public static TELBEZOExamManager Instance { get; } = new TELBEZOExamManager();

        private TELBEZOExamManager()
        {
        }

        private static string ConsoleFolder => RegistryUtilities.ConsoleUninstallLocation ?? ReflectionUtilities.GetCurrentExecutingDirectory();

        #region Installed and available

        /// <summary>
        /// The applications the exam needs, read from the version's ExamAppData; null when it names none.
        /// </summary>
        public List<ApplicationVersion> GetExamAppData(ExamVersion examVersion)
        {
            if (string.IsNullOrEmpty(examVersion?.ExamAppData))
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<List<ApplicationVersion>>(examVersion.ExamAppData);
            }
            catch (JsonException e)
            {
                Log.Warn($"Unreadable application data for exam version {examVersion.ExamVersionID}", e);
                return null;
            }
        }

        /// <summary>
        /// The exam's content folder (ExamFilePath) is in the console's folder.
        /// </summary>
        public bool IsExamInstalledForProduct(ExamVersion examVersion) =>
            !string.IsNullOrEmpty(examVersion?.ExamFilePath) && Directory.Exists(Path.Combine(ConsoleFolder, examVersion.ExamFilePath.TrimStart('\\', '/')));

        /// <summary>
        /// An IT exam needs only its ITD test; any other exam needs one of its application's processes
        /// in a folder that the application's registry entries name.
        /// </summary>
        public bool IsApplicationInstalledForProduct(List<ApplicationVersion> appVersions, string applicationProcessName, int deliveryMethodID, string itdTestName)
        {
            if (deliveryMethodID == (int)ExamType.ITExam)
            {
                return !string.IsNullOrEmpty(itdTestName);
            }
            var programs = (applicationProcessName ?? string.Empty).Split('|').Where(name => name.Length > 0)
                .Select(name => name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? name : name + ".exe").ToList();
            return InstallFolders(appVersions).Any(folder => programs.Any(program => File.Exists(Path.Combine(folder, program))));
        }

        private static IEnumerable<string> InstallFolders(IEnumerable<ApplicationVersion> appVersions) =>
            (appVersions ?? Enumerable.Empty<ApplicationVersion>()).Where(app => app.RegData != null).SelectMany(app => app.RegData)
                .Select(reg => RegistryUtilities.GetRegistryKeyValue(reg.Path, reg.Subkey, false) is string root && root.Length > 0 ? InputOutputOperations.CombinePaths(root, reg.Extension) : null)
                .Where(folder => folder != null);

        /// <summary>
        /// Puts the products' exams on the lists of their drivers.
        /// </summary>
        public static void AddExamsToDrivers(List<Product> products) =>
            DriverManager.Instance.AddExamsToDrivers(products.Select(product => new ExamVersion
            {
                ExamEngineID = product.EngineID,
                ExamEngineFilePath = product.EngineFilePath,
                ExamFileRunFrom = product.ExamFileRunFrom
            }).ToList());

        /// <summary>
        /// The product's driver reported its exam as available; an old BRIDATOR engine looks for the
        /// exam's files itself.
        /// </summary>
        public bool IsExamAvailable(Product product)
        {
            var driver = FindDriver(product.EngineID, product.EngineFilePath);
            if (driver is BRIDATORDriverWrapperManager wrapper)
            {
                return wrapper.IsExamAvailable(product.ExamVersionObj);
            }
            return driver is HostDriver host && product.ExamFileRunFrom != null
                && host.ExamsAvailable.Exams.TryGetValue(product.ExamFileRunFrom, out var available) && available;
        }

        /// <summary>
        /// Has the product's driver check its exams again (after a download), then tells whether this
        /// one is available.
        /// </summary>
        public bool RunIsExamAvailable(Product product)
        {
            AddExamsToDrivers(new List<Product> { product });
            if (FindDriver(product.EngineID, product.EngineFilePath) is HostDriver host)
            {
                ExamTrace.IsExamAvailable(host);
            }
            return IsExamAvailable(product);
        }

        private static dynamic FindDriver(int engineId, string engineFilePath) =>
            DriverManager.Instance.Drivers.FirstOrDefault(driver => driver.ExamEngine == engineId
                && ((string)driver.DriverPath ?? string.Empty).EndsWith(engineFilePath ?? string.Empty, StringComparison.InvariantCultureIgnoreCase));

        #endregion

        #region Diagnostics

        /// <summary>
        /// What stands between this machine and the exam version: the versions of its applications
        /// found installed (only the chosen one when appVersion is given), the application processes
        /// that run now and must be closed, and the checks for the exam, its application and VBScript.
        /// </summary>
        public Diagnostics RunDiagnostics(int examVersionId, string appVersion, string language)
        {
            var centerId = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";
            var response = ConsoleAPI.GetExamsForTestCenter(centerId, language, ProgramManager.GetDeliveryMethod());
            var examVersion = response?.Data == null ? null
                : ((JToken)response.Data.ExamVersions)?.ToObject<List<ExamVersion>>().FirstOrDefault(version => version.ExamVersionID == examVersionId);
            var diagnostics = new Diagnostics();
            if (examVersion == null)
            {
                diagnostics.Checks.Add(new Diagnostics.Check { Code = "ExamVersion", Status = false, Successful = false, Metadata = examVersionId.ToString() });
                return diagnostics;
            }

            var apps = GetExamAppData(examVersion)?.Where(app => string.IsNullOrEmpty(appVersion) || app.Type == appVersion).ToList();
            foreach (var app in apps ?? new List<ApplicationVersion>())
            {
                var installed = app.RegData?.FirstOrDefault(reg => InstallFolders(new[] { new ApplicationVersion { RegData = new List<ApplicationRegistry> { reg } } }).Any());
                if (installed != null)
                {
                    diagnostics.Versions.Add(new Diagnostics.Version { Name = app.Type, RegistryData = installed });
                }
            }
            foreach (var name in (examVersion.ApplicationProcessName ?? string.Empty).Split('|').Select(Path.GetFileNameWithoutExtension).Where(name => name.Length > 0).Distinct())
            {
                if (Process.GetProcessesByName(name).Any())
                {
                    diagnostics.Processes.Add(new Diagnostics.Process { Name = name, FriendlyName = examVersion.GetDisplayText() });
                }
            }

            var checks = new Dictionary<string, bool>
            {
                ["ExamInstalled"] = IsExamInstalledForProduct(examVersion),
                ["ApplicationInstalled"] = string.IsNullOrEmpty(examVersion.ApplicationProcessName)
                    || IsApplicationInstalledForProduct(apps, examVersion.ApplicationProcessName, examVersion.DeliveryMethodID, examVersion.ITDTestName),
                ["VBScript"] = File.Exists(Path.Combine(Environment.SystemDirectory, "vbscript.dll"))
            };
            foreach (var check in checks)
            {
                diagnostics.Checks.Add(new Diagnostics.Check
                {
                    Code = check.Key,
                    Type = check.Value ? Diagnostics.Check.CheckType.Basic : Diagnostics.Check.CheckType.Alert,
                    Status = check.Value,
                    Successful = check.Value,
                    Metadata = JsonConvert.SerializeObject(new { examVersion.ExamVersionID, language })
                });
            }
            return diagnostics;
        }

        public int VBScriptInstallationProgress { get; private set; }

        public bool VBScriptInstallationCompleted { get; private set; }

        /// <summary>
        /// Starts adding Windows' VBScript feature (DISM) in the background: progress is the percent
        /// DISM reports, completed is set when it ends. False when it cannot start.
        /// </summary>
        public bool InstallVBScript()
        {
            VBScriptInstallationProgress = 0;
            VBScriptInstallationCompleted = false;
            var dism = new Process
            {
                StartInfo = new ProcessStartInfo("dism.exe", "/Online /Add-Capability /CapabilityName:VBSCRIPT~~~~")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                },
                EnableRaisingEvents = true
            };
            dism.OutputDataReceived += (sender, line) =>
            {
                var percent = Regex.Match(line.Data ?? string.Empty, @"(\d+)(\.\d+)?%");
                if (percent.Success)
                {
                    VBScriptInstallationProgress = int.Parse(percent.Groups[1].Value);
                }
            };
            dism.Exited += (sender, args) =>
            {
                Log.Info($"VBScript installation ended with {dism.ExitCode}");
                VBScriptInstallationProgress = dism.ExitCode == 0 ? 100 : VBScriptInstallationProgress;
                VBScriptInstallationCompleted = true;
            };
            try
            {
                dism.Start();
                dism.BeginOutputReadLine();
                return true;
            }
            catch (Exception e)
            {
                Log.Error(LocalizationManager.localStrings.Diagnostics_VBScript_Install_Error, e);
                return false;
            }
        }

        /// <summary>
        /// Zips the console's collected logs (Results\Logs) with a lock file that holds the given text,
        /// for an error upload; returns the zip's path.
        /// </summary>
        public string TempErrorFiles(string candidateExamId, string lockFileContents)
        {
            var zipPath = Path.Combine(Path.GetTempPath(), candidateExamId + "_ErrorLogs.zip");
            var logs = Path.Combine(ConsoleFolder, "Results", "Logs");
            using (var zip = new ZipArchive(File.Create(zipPath), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry(candidateExamId + ".lock").Open()))
                {
                    writer.Write(lockFileContents);
                }
                foreach (var log in Directory.Exists(logs) ? Directory.GetFiles(logs) : new string[0])
                {
                    using (var source = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var entry = zip.CreateEntry(Path.GetFileName(log)).Open())
                    {
                        source.CopyTo(entry);
                    }
                }
            }
            return zipPath;
        }

        #endregion

        #region Exam delivery

        /// <summary>
        /// Delivers the exam and tells where its result is shown; throws when it did not complete.
        /// </summary>
        public LaunchExamResponse LaunchExam(CompassRegistration registration, HostDriver driver, bool acaCompOptIn, User user)
        {
            var result = ExecuteExam(registration, driver, user, false, acaCompOptIn);
            var results = result?.ResultValue as CandidateResults;
            if (result.IsNullOrFailed())
            {
                throw new Exception(results?.ExamResultErrorData ?? "The exam did not complete.");
            }
            var url = GetExamResult(results);
            return new LaunchExamResponse { LaunchUrl = url, ResultUrl = url, UseExamHubInd = results?.ExamUploadResult?.Data?.ExamResponse?.UseExamHubInd };
        }

        /// <summary>
        /// A launch the exam hub follows (SignalRClient): it hears when the exam starts and gets the
        /// score report, or an upload error.
        /// </summary>
        public void CompassLaunchByProduct(CompassRegistration registration, HostDriver driver)
        {
            var hub = TELBEZOApplicationSettings.Instance.SignalRClient;
            hub?.ExamStarted();
            var result = ExecuteExam(registration, driver, TELBEZOApplicationSettings.Instance.AuthenticatedUser, false, false);
            var results = result?.ResultValue as CandidateResults;
            if (results?.ExamResultProgressType == ResultProgress.FailedDuringUploading || hub?.UploadPass == false)
            {
                hub?.SendErrorUploads();
                throw new Exception("Failed to upload exam result");
            }
            if (result.IsNullOrFailed())
            {
                throw new Exception(results?.ExamResultErrorData ?? "The exam did not complete.");
            }
            if (hub != null)
            {
                hub.ScoreReportURL = GetExamResult(results);
                hub.SendScoreReport();
            }
        }

        /// <summary>
        /// Runs the exam in its driver program and uploads the result; a preload only starts the
        /// driver (with no start data when there is no registration) and uploads nothing. The result
        /// value is the CandidateResults.
        /// </summary>
        public OperationResult ExecuteExam(CompassRegistration registration, HostDriver driver, User user, bool isPreLoad, bool acaCompOptIn)
        {
            if (driver == null)
            {
                return Failed(ResultProgress.FailedDuringInit, "No driver is installed for this exam.");
            }
            driver.ResultData = null;
            driver.ExamFiles.Clear();
            driver.DriverErrors.Clear();
            driver.StartExamData = registration == null ? null : new DriverDataGenerator().CreateExamStartData(registration, isPreLoad, user);

            Log.Info($"Starting {driver.DriverName} for candidate exam {driver.StartExamData?.CandidateExamID}");
            ExamTrace.StartExam(driver);
            if (isPreLoad)
            {
                return OperationResult.CreateSuccessResult(true);
            }
            if (driver.ResultData == null)
            {
                return Failed(driver.TimedOut ? ResultProgress.FailedDuringExam : ResultProgress.FailedDuringInit,
                    string.Join("\r\n", driver.DriverErrors.Select(e => e.Message).DefaultIfEmpty($"{driver.DriverName} gave no result.")));
            }

            // The driver goes on to hand over its logs; they join the result when it has ended.
            driver.ProcessExited?.WaitOne(120000);
            var json = JToken.FromObject(driver.ResultData);
            var results = new DriverExamResultData
            {
                ExamResultData = new ExamResultData { EssentialData = json.ToObject<EssentialScoringData>(), SupplementalData = json.ToObject<SupplementalData>() },
                ExamResultFiles = driver.ExamFiles.Select(file => new ExamResultFileData { ExamResultFileName = Path.Combine(driver.UploadDirectory, file), ExamResultFileType = ExamResultFileTypes.Log }).ToList()
            };
            results.ExamResultData.EssentialData.EnrollInCompetition = acaCompOptIn;
            return Upload(registration, results);
        }

        /// <summary>
        /// Runs an old BRIDATOR exam in this process and uploads the result; the result value is the
        /// CandidateResults.
        /// </summary>
        public OperationResult ExecuteExam(CompassRegistration registration, BRIDATORDriverWrapperManager driver, bool isConfigurationTest)
        {
            var startData = new DriverDataGenerator().CreateOldBridatorDriverStartData(registration);
            startData.ExamSettings.IsConfigurationTest = isConfigurationTest;
            var result = driver.StartExam(false, startData);
            if (result.IsNullOrFailed())
            {
                return Failed(ResultProgress.FailedDuringExam, result?.GetResultValue(false) ?? "The exam gave no result.");
            }
            return Upload(registration, (DriverExamResultData)result.ResultValue);
        }

        /// <summary>
        /// The portal page of the uploaded result; null when the upload gave no result ID.
        /// </summary>
        public string GetExamResult(CandidateResults results)
        {
            var resultId = results?.ExamUploadResult?.Data?.ExamResponse?.EncResultID;
            return string.IsNullOrEmpty(resultId) ? null
                : ObvorixTestCenterFrameworkDefines.URL_ScoreReportTarget.Replace("https://%ServerName%", ConsoleAPI.Server) + "?ResultID=" + resultId;
        }

        private static OperationResult Failed(ResultProgress progress, string error)
        {
            Log.Error(error);
            return OperationResult.CreateFailedResult(new CandidateResults { ExamResultProgressType = progress, ExamResultErrorData = error });
        }

        /// <summary>
        /// Completes the result with the registration's candidate, centre and exam, and sends it and
        /// its files to the portal; a result the portal does not take waits as a package in the upload
        /// directory for the update service.
        /// </summary>
        private OperationResult Upload(CompassRegistration registration, DriverExamResultData results)
        {
            var essential = results?.ExamResultData?.EssentialData;
            if (essential == null)
            {
                return Failed(ResultProgress.FailedDuringScoring, "The exam gave no scoring data.");
            }
            var candidateExam = registration.CandidateExam[0];
            var examVersion = registration.ExamVersion[0];
            essential.CandidateExamID = (int)candidateExam.CandidateExamID;
            essential.CandidateID = (int)candidateExam.CandidateID;
            essential.TestingCenterID = candidateExam.TestingCenterID;
            essential.ExamFormID = candidateExam.ExamFormID.ToString();
            essential.ExamVersionID = examVersion.ExamVersionID;
            essential.ProgramID = examVersion.ProgramID;
            essential.ProctorID = (int)candidateExam.ProctorID;
            essential.Station = candidateExam.Station;
            var supplemental = results.ExamResultData.SupplementalData ?? (results.ExamResultData.SupplementalData = new SupplementalData());
            supplemental.ConsoleBuildVer = FileVersionInfo.GetVersionInfo(typeof(TELBEZOExamManager).Assembly.Location).FileVersion;
            supplemental.ConsoleBuildLang = candidateExam.LanguageCode.ToString();
            supplemental.DeliveryMethodID = candidateExam.DeliveryMethodID;

            var response = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled ? null
                : ConsoleAPI.UploadExam(JsonConvert.SerializeObject(results.ExamResultData));
            var uploaded = response?.StatusInfo != null && response.StatusInfo.ErrorCode == 0;
            foreach (var file in uploaded ? results.ExamResultFiles.Where(file => File.Exists(file.ExamResultFileName)) : Enumerable.Empty<ExamResultFileData>())
            {
                uploaded &= ConsoleAPI.UploadFile(file.ExamResultFileName, candidateExam.CandidateExamID, supplemental.ConsoleBuildLang)?.StatusInfo?.ErrorCode == 0;
            }
            var candidateResults = new CandidateResults
            {
                ExamResult = results.ExamResultData,
                ExamUploadResult = response == null ? null : new ExamUpload { StatusInfo = response.StatusInfo, Data = ((JToken)response.Data)?.ToObject<UploadSession>() },
                ExamResultProgressType = uploaded ? ResultProgress.CompleteSuccess : ResultProgress.FailedDuringUploading
            };
            if (!uploaded)
            {
                var package = TELBEZOUploadManager.Instance.WriteJsonResults(results, TELBEZOApplicationSettings.Instance.TELBEZOExamResultUploadDirectory);
                Log.Warn($"The portal did not take the result of candidate exam {essential.CandidateExamID}; {package} waits for the update service.");
                UpdateServicesAPI.UploadExam(Path.GetFileName(package));
            }
            return OperationResult.CreateSuccessResult(candidateResults);
        }

        #endregion
    }
}
