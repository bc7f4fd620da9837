/*
 * Exposes a Nancy HTTP module whose handlers report exams installed on this machine, check the
 * local Office setup, gather and read back Office metric logs, collect machine details, and save a
 * posted batch script to disk. Most handlers read the TELBEZOApplicationSettings singleton and
 * fall back to center ID "-1", server type 2 and language "ENU" when a setting is missing. Async
 * handlers are bridged to Nancy's synchronous route delegates by blocking on Result. The exam-list
 * handlers prune a program → suite → product tree in place and wrap what remains, with hidden-exam
 * counts, in a ManageExamsList.
 */
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Metrics;
using Obvorix.Data;
using Obvorix.Data.Exams;
using Obvorix.Data.Request;
using Common.Metrics;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Obvorix.Data.Enums;
using System;
using System.IO;
using System.Security.Principal;

namespace Obvorix.Compass.Modules
{
    public class V10Module : NancyModule
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(V10Module));

        /// <summary>
        /// The "V10" base path prefixes every route below, so for example the installed list is
        /// served at /V10/installedExamList.
        /// </summary>
        public V10Module() : base("V10")
        {
            Get["installedExamList"] = GetInstalledExamList;

            Post["availableExamList"] = GetAvailableExamList;

            Post["availableExamListAll"] = GetAllAvailableExamList;

            Post["Office2019Compatibility"] = CheckOfficeCompatibility;

            Get["GetMsiProductVersion"] = GetMsiProductVersion;

            Get["IsOffice2016Installed"] = IsOffice2016Installed;

            Post["SaveMassDeployScript"] = SaveMassDeployScript;

            // Result blocks the request thread until the task finishes, and any exception thrown
            // inside surfaces wrapped in an AggregateException.
            Post["SaveOfficeMetricLogs"] = param => SaveOfficeMetricLogs(param).Result;

            Get["RetrieveOfficeMetricLogs"] = param => RetrieveOfficeMetricLogs(param).Result;

            Get["GetSupplementalData"] = param => GetSupplementalData(param).Result;
        }

        /// <summary>
        /// Save Mass Deploy Script
        /// </summary>
        /// <param name="param">null</param>
        /// <returns>Path of the saved script, False if the request is empty or null if saving failed</returns>
        private object SaveMassDeployScript(dynamic param)
        {
            string request = Request.Body.AsString();
            // An empty or whitespace body is answered with false rather than a path or null, so
            // callers can tell "nothing sent" from "write failed".
            if (string.IsNullOrWhiteSpace(request)) return false;

            // Order matters: every backslash is stripped first, then escaped newlines are rebuilt,
            // e.g. `a \n b` becomes `a n b` and then `a`, CRLF, `b`; restoring the install path
            // afterwards keeps its separators from being stripped again.
            request = request.Replace(@"\", "").Replace(" n ", "\r\n").Replace(@"C:ObvorixCompass", @"C:\Obvorix\Compass");
            // Drops the last and then the first character, which removes the quotes around a body
            // sent as a JSON string, e.g. "\"echo\"" becomes "echo".
            request = request.Remove(request.Length-1, 1).Remove(0, 1);

            string dir = @"MassDeployScripts";
            string name = @"CompassMassDeploy";
            string ext = @".bat";

            string path = Path.Combine(RegistryUtilities.CompassUninstallLocation, dir);

            // CreateDirectory does nothing if the folder already exists, so repeated saves are
            // fine.
            Directory.CreateDirectory(path);

            path = Path.Combine(path, name);

            if (File.Exists(path + ext))
            {
                // Picks the first free name: if CompassMassDeploy.bat exists, try
                // CompassMassDeploy2, then 3, and so on.
                int i = 2;
                path = path + i.ToString();
                while (File.Exists(path + ext))
                {
                    // Arguments are evaluated left to right, so the old number is formatted before
                    // i += 1 runs; with i = 2 this swaps "2" for "3".
                    path = path.Replace(string.Format("{0}", i), string.Format("{0}", i += 1));
                }
            }

            path = path + ext;
            try
            {
                File.WriteAllText(path, request);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to save Mass Deploy Script", ex);
                // A failed write is logged and answered with null, which callers must treat as
                // failure.
                return null;
            }

            return path;
        }
        /// <summary>
        /// Awaits GetOfficeLogs for the current center and server type and always returns null; the
        /// route parameter is not used.
        /// </summary>
        private async Task<object> SaveOfficeMetricLogs(dynamic param)
        {
            string testCenterID = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";

            int serverType = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration?.ObvorixServerType ?? 2;

            ClientMetrics.OfficeMetrics metrics = new ClientMetrics.OfficeMetrics();

            await metrics.GetOfficeLogs(testCenterID, serverType);

            return null;
        }
        private async Task<string[]> RetrieveOfficeMetricLogs(dynamic param)
        {
            // Collection runs first so the files read below come from this request's run.
            await SaveOfficeMetricLogs(null);

            string[] officeMetricsData = new string[0];
            string machineName = Environment.MachineName;
            string testCenterID = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";
            int serverType = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration?.ObvorixServerType ?? 2;
            string compassLocation = RegistryUtilities.CompassUninstallLocation;
            // File names combine machine name and center ID, e.g. machine LAB01 with no test
            // center gives "LAB01_-1_OfficeLicenses.txt" under the Tools folder.
            string filename = Path.Combine(compassLocation, "Tools", machineName + $"_{testCenterID}_OfficeLicenses.txt");
            string vbFileName = Path.Combine(compassLocation, "Tools", machineName + $"_{testCenterID}_OfficeBasicScan.log");

            // Both files must exist; if either is missing the result is an empty array, otherwise
            // license lines come before scan lines.
            if (File.Exists(filename) && File.Exists(vbFileName))
            {
                string[] txtFile = File.ReadAllLines(filename);
                string[] vbFile = File.ReadAllLines(vbFileName);
                officeMetricsData = txtFile.Concat(vbFile).ToArray();
            }

            return officeMetricsData;
        }

        /// <summary>
        /// Get supplemental data
        /// </summary>
        /// <param name="param">null</param>
        /// <returns>Supplemental data</returns>
        private async Task<LaunchSupplemental> GetSupplementalData(dynamic param)
        {
            return await SupplementalData(param);
        }

        /// <summary>
        /// Combines gathered client metrics, version info and configuration flags into one
        /// LaunchSupplemental object.
        /// </summary>
        private async Task<LaunchSupplemental> SupplementalData(dynamic param)
        {
            string testCenterID = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";

            int serverType = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration?.ObvorixServerType ?? 2;

            Metrics clientMetrics = new ClientMetrics.ClientMetrics().GatherMetrics(testCenterID, null);

            Dictionary<string, string> versionInfo = ConfigManager.GetApplicationVersionInfo();

            // Takes the root of the console install path, e.g. "C:\Program Files\..." gives "C:\",
            // and matches it against metric drive names ignoring case.
            var drive = Path.GetPathRoot(RegistryUtilities.ConsoleUninstallLocation);
            var consoleDrive = clientMetrics.System.Drives.Find(a => string.Equals(a.Name, drive, StringComparison.OrdinalIgnoreCase));

            // The version dictionary indexer throws if a key is absent. ImpersonationEnabled is
            // true only with credentials that have a non-empty user name; LANEnabled is false only
            // for StandAlone; Height and Width come from the first screen entry.
            var data = new LaunchSupplemental
            {
                ObvorixNowVersion = versionInfo["ObvorixNowVersion"],
                ObvorixServer = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType.ToString(),
                CompassVersion = versionInfo["CompassVersion"],
                ImpersonationEnabled = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ImpersonationCredentials == null ? false : string.IsNullOrEmpty(TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ImpersonationCredentials.Username) ? false : true,
                IsUserAdmin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator),
                LANEnabled = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANType != LanType.StandAlone,
                Language = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode,
                ProxyEnabled = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ProxyConfiguration != null && ((ProxySettings)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ProxyConfiguration).UseProxyServer,
                LANType = ((int)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANType).ToString(),
                Platform = ((ObvorixTestCenterFrameworkDefines.ObvorixServerTypes)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType).ToString(),
                DotNetVersion = clientMetrics.DotNetVersion,
                OSBuildNumber = clientMetrics.System.OSBuildNumber,
                OperatingSystem = clientMetrics.System.OperatingSystem,
                RAM = clientMetrics.System.RAM,
                CenterId = testCenterID,
                MachineName = clientMetrics.System.MachineName,
                Cores = clientMetrics.System.Processor.Cores,
                LogicalProcessors = clientMetrics.System.Processor.LogicalProcessors,
                ProcessorName = clientMetrics.System.Processor.Name,
                Height = clientMetrics.ScreenData[0].Height,
                Width = clientMetrics.ScreenData[0].Width
            };

            // When no drive matches, FreeSpaceGB keeps its default value.
            if (consoleDrive != null) data.FreeSpaceGB = consoleDrive.FreeSpaceGB;

            return data;
        }

        /// <summary>
        /// Get installed exams from Local machine
        /// </summary>
        /// <param name="param">null</param>
        /// <returns>List of installed products</returns>
        private List<Product> GetInstalledExamList(dynamic param)
        {
            // JsonSettings is static, so raising the limit lets large product lists serialize and
            // stays in effect for later responses too.
            JsonSettings.MaxJsonLength = int.MaxValue;
            // Create and return a new list of products from all exams installed on this machine, pulling
            // the products from each suite
            List<Product> examList = ProgramManager.Instance.Programs.SelectMany(program => program.Suites, (program, suite) => new { program, suite }).SelectMany(a => a.suite.InstalledProducts, (a, product) => product).OrderBy(x => x.Description).ToList();
            
            if (examList.Count == 0)
            {
                // When the loaded programs hold no installed products, the installed programs are
                // read again through GetInstalledPrograms and flattened and sorted the same way.
                List<Product> exams = ProgramManager.GetInstalledPrograms().SelectMany(program => program.Suites, (program, suite) => new { program, suite }).SelectMany(a => a.suite.InstalledProducts, (a, product) => product).OrderBy(x => x.Description).ToList();
                return exams;
            }
            // Return the list of products
            return examList;
        }

        private ManageExamsList GetAvailableExamList(dynamic param)
        {
            JsonSettings.MaxJsonLength = int.MaxValue;
            // A LAN host gets the full mapper tree with zero hidden counts; other machines get the
            // filtered list restricted to licensed exams.
            return TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANType == LanType.Host
                ? new ManageExamsList(ProgramManager.Instance.ExamMapper.Programs, 0, 0)
                : CreateInstalledApplicationPrograms(true);
        }

        private ManageExamsList GetAllAvailableExamList(dynamic param)
        {
            JsonSettings.MaxJsonLength = int.MaxValue;
            // Same as the available list, but without the license filter on non-host machines.
            return TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANType == LanType.Host
                ? new ManageExamsList(ProgramManager.Instance.ExamMapper.Programs, 0, 0)
                : CreateInstalledApplicationPrograms();
        }

        /// <summary>
        /// Filters a program tree down to exams whose application is installed. With license true
        /// it starts from ProgramManager.Instance.ExamMapper; otherwise it builds a fresh
        /// ExamMapper from the center ID, language and delivery method.
        /// </summary>
        private ManageExamsList CreateInstalledApplicationPrograms(bool license = false)
        {
            List<Obvorix.Data.Exams.Program> programs = new List<Obvorix.Data.Exams.Program>();
            programs = ProgramManager.Instance.ExamMapper.Programs;

            if(!license)
            {
                string customerID = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";
                string languageCode = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration?.TELBEZOLanguageCode ?? "ENU";
                ExamMapper examMapper = new ExamMapper(customerID, languageCode, ProgramManager.GetDeliveryMethod());
                programs = examMapper.Programs;
            }

            // Wraps the list before filtering; the hidden counts below accumulate on this object
            // and its Programs is replaced at the end.
            var programList = new ManageExamsList(programs, 0, 0);

            // Figure out how many ACU exams are on the drive that Compass doesn't know about yet.
            programs.Find(pr => pr.Name == "Autodesk Certified User")?.Suites.ForEach(s => programList.HiddenACUExams += s.InstalledProducts.Where(
                                                                        pr => !pr.ExamApplicationInstalled &&
                                                                        !string.IsNullOrEmpty(pr.PackageID) &&
                                                                        !pr.Visible &&
                                                                        !pr.ConfigTest).Count());

            // Figure out how many MOS exams are on the drive that Compass doesn't know about yet.
            programs.Find(pr => pr.Name == "Microsoft Office Specialist")?.Suites.ForEach(s => programList.HiddenMOSExams += s.InstalledProducts.Where(
                                                                        pr => !pr.ExamApplicationInstalled &&
                                                                        !string.IsNullOrEmpty(pr.PackageID) &&
                                                                        !pr.Visible &&
                                                                        !pr.ConfigTest
                                                                        ).Count());
            
            // Keeps a product only if its application is installed, it has a PackageID, it is not
            // Visible and it is not a config test; e.g. a Visible product is dropped even when
            // installed.
            programs.ForEach(p => p.Suites.ForEach(s => s.InstalledProducts.RemoveAll(pr => !(pr.ExamApplicationInstalled &&
                                                        !string.IsNullOrEmpty(pr.PackageID) &&
                                                        !pr.Visible) || pr.ConfigTest)));

            // Only show exams if there's an available license for it if installed applications is enabled.
            if (license) programs.ForEach(p => p.Suites.ForEach(s => s.InstalledProducts.RemoveAll(pr => !pr.HasInventory)));
            //Product suites that don't have any exams should be removed
            programs.ForEach(p => p.Suites.RemoveAll(s => s.InstalledProducts.Count == 0));
            //Program suites that don't have any product suites should be removed
            programs.RemoveAll(p => p.Suites.Count == 0);

            // Replaces the wrapped list with a copy sorted by description.
            programList.Programs = programs.OrderBy(x => x.Description).ToList();

            return programList;
        }

        private object GetMsiProductVersion(dynamic param)
        {
            // A null, empty or whitespace build is reported as "-1", and the wrapper serializes as
            // an object with BuildNumber.
            string buildNumber = OfficeValidation.GetMsiProductVersion();
            MsiBuild msibuild = new MsiBuild
            {
                BuildNumber = string.IsNullOrWhiteSpace(buildNumber) ? "-1" : buildNumber
            };

            return msibuild;
        }

        private object IsOffice2016Installed(dynamic param)
        {
            string testCenterID = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";

            string languageCode = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration?.TELBEZOLanguageCode ?? "ENU";

            List<Obvorix.Data.Exams.Program> programs = new ExamMapper(testCenterID, languageCode, ProgramManager.GetDeliveryMethod()).Programs;

            // Looks for program ID 5 with a suite whose description is exactly "2016"; Equals here
            // is case-sensitive.
            var mosProgram = programs.Where(x => x.ID == 5 && x.Suites.Any(y => y.Description.Equals("2016"))).FirstOrDefault();

            var suite = mosProgram?.Suites.Where(x => x.Description.Equals("2016")).FirstOrDefault();

            // Word products are matched by "word" anywhere in the trimmed, lower-cased
            // description.
            List<Product> wordProducts = suite?.InstalledProducts.Where(x => x.Description.Trim().ToLower().Contains("word")).ToList();

            // False when the program, suite or any Word product is missing; otherwise true if at
            // least one Word product has its exam application installed.
            if (wordProducts == null || wordProducts.Count == 0) return false;

            return wordProducts.Any(x => x.ExamApplicationInstalled);
        }

        private object CheckOfficeCompatibility(dynamic param)
        {
            return OfficeValidation.CheckOfficeCompatibility();
        }

        /// <summary>
        /// Response shape for the exam-list routes: the pruned programs plus counts of ACU and MOS
        /// exams found on disk but not yet visible.
        /// </summary>
        private class ManageExamsList
        {
            public ManageExamsList(List<Obvorix.Data.Exams.Program> Programs, int HiddenACUExams, int HiddenMOSExams)
            {
                this.Programs = Programs;
                this.HiddenACUExams = HiddenACUExams;
                this.HiddenMOSExams = HiddenMOSExams;
            }

            public List<Obvorix.Data.Exams.Program> Programs { get; set; }
            public int HiddenACUExams { get; set; }
            public int HiddenMOSExams { get; set; }
        }

        /// <summary>
        /// Wraps the build string so the route returns an object with a BuildNumber field.
        /// </summary>
        private class MsiBuild
        {
            public string BuildNumber { get; set; }
        }
    }
}
