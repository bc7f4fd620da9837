/*
 * Fetches the active exam versions for a test center from the portal, may swap in entries from a
 * Zulu JSON file on disk, registers an exam driver per distinct engine, and builds two program →
 * suite → product trees from the same list: a full one and a sparse one that keeps only visible
 * products. Flags such as Visible, HasInventory and ConfigTest are copied upward from product to
 * suite to program while the trees are built. Install roots are looked up through registry data
 * cached in a static dictionary that all instances share. Finally the versions are handed to the
 * driver manager for an availability pass, whose failure is only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.Exams;
using Obvorix.Data.Enums;
using Obvorix.Drivers;
using log4net;
using Newtonsoft.Json;

namespace Obvorix.BusinessLogic
{
    public class ExamMapper
    {
        #region Private Members

        private static readonly ILog Log = LogManager.GetLogger(typeof(ExamMapper));

        #endregion

        #region Properties

        public List<Program> Programs { get; set; }

        public List<Program> InstalledPrograms { get; set; }

        /// <summary>
        /// Set once by the constructor; the Zulu step later removes and appends items on this same
        /// list, so drivers and both trees see the replaced data.
        /// </summary>
        public List<ExamVersion> ExamVersions { get; private set; } = new List<ExamVersion>();

        #endregion
        /// <summary>
        /// Keyed by process name, or "" when the name is null; a key is added only once and never
        /// cleared, so the first ApplicationVersion with a non-null Type stored for a name is kept
        /// for all later instances.
        /// </summary>
        private static Dictionary<string, List<ApplicationRegistry>> RegData;
        #region Constructors

        /// <summary>
        /// Order matters: ExamVersions must be filled before AddExamDrivers and CreatePrograms read
        /// it. If the portal call fails the list is empty, and Programs and InstalledPrograms come
        /// out empty too.
        /// </summary>
        public ExamMapper(string customerID, string languageCode, int deliveryMethod)
        {
            Log.Info("Getting active exam version information from portal");

            ExamVersions = GetExamActiveExamVersionFromPortal(customerID, languageCode, deliveryMethod);

            Log.Info("Setting up exam drivers");
            AddExamDrivers(languageCode);
            
            Log.Info("Mapping exam version data to program tree");
            Programs = CreatePrograms();

            Log.Info("Mapping exam version data to a sparse program tree");
            InstalledPrograms = CreatePrograms(true);

            Log.Info("Running Are Exams Available Function for WTD cleanup.");
            // Only this last step is guarded here; an exception from the tree building above
            // leaves the constructor.
            try
            {
                AreExamsAvailable();
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Failed while trying to get available exams for WTD cleanup. {0}", e));
            }
            
        }

        #endregion

        #region Exam Drivers

        private void AddExamDrivers(string languageCode)
        {
            ReplaceZuluExamVersionData(languageCode);

            // The first exam version for each engine id plus engine file path string decides which
            // driver is added; repeats are skipped.
            foreach (var examDriver in ExamVersions.DistinctBy(ev => ev.ExamEngineID.ToString() + ev.ExamEngineFilePath))
            {
                // Engine 2 goes through the overload without the engine id or exam file path, and
                // bridator result is cast to DriverWrapperManager.
                if (examDriver.ExamEngineID == 2)
                {
                    // Engine 2 uses the overload without the engine id or exam file path; the
                    // null-conditional leaves the name null when AddDriver returns null, and then
                    // nothing is logged.
                    var driverDisplayName = ((DriverWrapperManager)DriverManager.Instance
                        .AddDriver(examDriver.ExamEngineFilePath, examDriver.ExamEngineFileName))?.DriverDisplayName;

                    if (!string.IsNullOrEmpty(driverDisplayName)) {
                        Log.Info($"Registered {examDriver.ExamEngineFileName} as an exam driver.");
                    }
                }
                else
                {
                    var driverDisplayName = DriverManager.Instance
                        .AddDriver(examDriver.ExamEngineID, examDriver.ExamEngineFilePath,
                            examDriver.ExamEngineFileName,
                            examDriver.ExamFilePath)?.DriverDisplayName;

                    if (!string.IsNullOrEmpty(driverDisplayName)) {
                        Log.Info($"Registered {examDriver.ExamEngineFileName} as an exam driver.");
                    }
                }
            }
        }
        /// <summary>
        /// Exams are attached to the drivers before availability is asked, so the drivers know the
        /// current list when AreExamsAvailable runs.
        /// </summary>
        private void AreExamsAvailable()
        {
            DriverManager.Instance.AddExamsToDrivers(ExamVersions);

            DriverManager.Instance.AreExamsAvailable();
        }

        private void ReplaceZuluExamVersionData(string languageCode)
        {
            try {
                var defaultFilePath = Path.Combine(Obvorix.Common.RegistryUtilities.ConsoleUninstallLocation, "ZuluExamVersions.json");

                // Runs only for language code "ZUL" with the file present in the console uninstall
                // folder.
                if (languageCode == "ZUL" && File.Exists(defaultFilePath))
                {
                    var zuluExamVersion = JsonConvert.DeserializeObject<List<ExamVersion>>(File.ReadAllText(defaultFilePath));
                    foreach (var replacement in zuluExamVersion) {
                        // Each file entry replaces the version with the same ExamVersionID, or is
                        // appended when none matches.
                        var replace = ExamVersions.FirstOrDefault(examVersion => examVersion.ExamVersionID == replacement.ExamVersionID);
                        if (replace != null) {
                            ExamVersions.Remove(replace);
                        }
                        ExamVersions.Add(replacement);
                    }
                }
             }
                catch(Exception ex)
            {
                // An error part way through can leave some entries already replaced.
                Log.Warn("Unable to overwrite zulu exam version list from portal with file on disk.", ex);
            }
        }
        #endregion

        #region Data Mapping


            private List<ExamVersion> GetExamActiveExamVersionFromPortal(string customerID, string languageCode,
                int deliveryMethod)
            {
                try
                {
                    var response = Obvorix.Common.Web.Services.ConsoleAPI.GetExamsForTestCenter(
                        customerID,
                        languageCode,
                        deliveryMethod);
                    // Any exception, including a missing response or data, is logged and turns
                    // into an empty list.
                    return JsonConvert.DeserializeObject<List<ExamVersion>>(response.Data.ExamVersions.ToString());
                }
                catch (Exception e) {
                    Log.Warn(e);
                    return new List<ExamVersion>();
                }
            }

        private List<Program> CreatePrograms(bool isSparse = false)
        {
            // One program per distinct ProgramID, built from its first version; programs whose
            // suites all drop out are removed.
            return ExamVersions.DistinctBy(ev => ev.ProgramID).Select(
                examVersion => CreateProgram(examVersion, isSparse))
                .Where(program => program != null).ToList();
        }

        private Program CreateProgram(ExamVersion examVersion, bool isSparse)
        {
            var tempProgram = new Program()
            {
                ID = examVersion.ProgramID,
                Name = examVersion.ProgramName,
                Description = examVersion.ProgramName
            };
            tempProgram.Suites = CreateProgramSuites(tempProgram, isSparse);

            if (!tempProgram.Suites.Any()) return null;
            return tempProgram;

        }

        private List<Suite> CreateProgramSuites(Program program, bool isSparse)
        {
            // Suites are grouped by ProductVersionDesc within the program, and the first version
            // per description supplies the suite's install root.
            return ExamVersions.Where(ev => ev.ProgramID == program.ID)
                .DistinctBy(ev => ev.ProductVersionDesc)
                .Select(examVersion => CreateSuiteForExamVersion(examVersion, program, isSparse))
                .Where(suite => suite != null).ToList();
        }

        private Suite CreateSuiteForExamVersion(ExamVersion examVersion, Program program, bool isSparse)
        {
            var examApps =  TELBEZOExamManager.Instance.GetExamAppData(examVersion);
            var tempSuite = new Suite(examVersion.ProductVersionDesc, examVersion.ProgramID)
            {
                ShortName = examVersion.ProductVersionDesc,
                Description = examVersion.ProductVersionDesc,
                InstallRoot = GetSuiteInstallRoot(examVersion, examApps)
            };
            // Products are built first so the suite's flags are set before they are copied onto
            // the program.
            tempSuite.InstalledProducts = CreateProductsForSuite(tempSuite, isSparse);

            if (tempSuite.Visible) {
                program.Visible = true;
            }

            if (tempSuite.HasInventory) {
                program.HasInventory = true;
            }

            if (tempSuite.ConfigTest) {
                program.ConfigTest = true;
            }

            // The program flags above are already set even when this suite is then dropped for
            // having no products.
            if (!tempSuite.InstalledProducts.Any()) return null;
            return tempSuite;
        }

        private string GetSuiteInstallRoot(ExamVersion examVersion, List<ApplicationVersion> appCls)
        {
            // For programs 19 and 15 with ExamAppData present, the first '|' part of the process
            // name is used, so "a.exe|b.exe" looks up "a.exe"; all others use ProductVersionName.
            if (examVersion.ProgramID == 19 || examVersion.ProgramID == 15) 
            {
                if (examVersion.ExamAppData != null)
                    return SetInstallLocationRegistryPath(appCls, examVersion.ApplicationProcessName.Split('|')[0]);
            }
            return SetInstallLocationRegistryPath(appCls, examVersion.ProductVersionName);   
        }

        private static string SetInstallLocationRegistryPath(List<ApplicationVersion> AppCls, string ProcessName)
        {
            // Stays "" when appCls is null, when no registry value is found, or when the folder
            // fails the checks below.
            string instroot = "";
            if (AppCls != null)
            {
                if (RegData == null)
                {
                    RegData = new Dictionary<string, List<ApplicationRegistry>>();
                }
                foreach (ApplicationVersion item in AppCls)
                {
                    if (item.Type != null)
                    {
                        // A key is added only if absent, so a later list for the same name never
                        // replaces the cached one.
                        if (!RegData.Keys.Contains(ProcessName == null ? "" : ProcessName))
                        {
                            RegData.Add(ProcessName == null ? "" : ProcessName, item.RegData);
                        }
                    }
                }
                string regResponse = "";
                foreach (var valuePair in RegData)
                {
                    // A null name matches only the "" key; otherwise any key containing the name
                    // matches, so "ab" matches the key "xaby", and several keys may match.
                    if (ProcessName == null ? valuePair.Key == "" : valuePair.Key.Contains(ProcessName))
                    {
                        foreach (ApplicationRegistry Regitem in valuePair.Value)
                        {
                            // Every registry entry of every matching key is read, and each
                            // non-empty value overwrites the last, so the final non-empty one
                            // wins, with its Extension appended when set.
                            regResponse = RegistryUtilities.GetRegistryKeyValue(Regitem.Path, Regitem.Subkey, false);

                            if (!string.IsNullOrEmpty(regResponse))
                            {
                                instroot = regResponse;
                                if (!string.IsNullOrEmpty(regResponse) && Regitem.Extension != null)
                                {
                                    instroot = InputOutputOperations.CombinePaths(regResponse, Regitem.Extension);
                                }
                                            
                            }
                        }
                    }
                }
                // The result is kept only if the folder exists and holds at least one .exe
                // directly inside it.
                if (!string.IsNullOrEmpty(instroot))
                {
                    if (!Directory.Exists(instroot))
                    {
                        instroot = "";
                    }
                    else if (Directory.GetFiles(instroot, "*.exe", SearchOption.TopDirectoryOnly).Length == 0)
                    {
                        instroot = "";
                    }
                }

                   
            }

            return instroot;
        }

        private List<Product> CreateProductsForSuite(Suite suite, bool isSparse)
        {
            // Products are matched by description alone, across all programs.
            return ExamVersions.Where(ev => ev.ProductVersionDesc == suite.Description)
                .Select(examVersion => CreateProductFromExamVersion(examVersion, suite, isSparse))
                .Where(product => product != null)
                .ToList();
        }

        private Product CreateProductFromExamVersion(ExamVersion examVersion, Suite suite, bool isSparse)
        {
            var examApps = TELBEZOExamManager.Instance.GetExamAppData(examVersion);
            // ExamForms[0] is read for the run path and time limit, so every version needs at
            // least one form or this throws.
            var tempProduct = new Product()
            {
                ExamVersionID = examVersion.ExamVersionID,
                ProductType = examVersion.DisplayName,
                ShortName = examVersion.ExamLevelID == 5 ? examVersion.ExamVersionDesc : examVersion.DisplayName,
                Description = examVersion.ExamVersionDesc,
                ProductDescriptionIdentifier = examVersion.DisplayName,
                EngineID = examVersion.ExamEngineID,
                EngineFilePath = examVersion.ExamEngineFilePath,
                ExamVersionObj = examVersion,
                FilePath = examVersion.ExamFilePath,
                ExamFileName = examVersion.ExamFileName,
                ProcessName = examVersion.ApplicationProcessName,
                HasInventory = examVersion.HasInventory == "Y",
                ExamLevelID = examVersion.ExamLevelID,
                ConfigTest = examVersion.ExamLevelID == 5,
                PackageID = examVersion.PackageID ?? string.Empty,
                IsInstalled = TELBEZOExamManager.Instance.IsExamInstalledForProduct(examVersion),
                Visible = TELBEZOExamManager.Instance.IsExamInstalledForProduct(examVersion),
                ExamApplicationInstalled = IsExamApplicationInstalled(examVersion, examApps),
                ExamForms = examVersion.ExamForms.ToList(),
                ExamAppData = examApps,
                ExamFileRunFrom = examVersion.ExamEngineID == 7 ?
                    examVersion.ExamFileName : RegistryUtilities.ConsoleUninstallLocation + examVersion.ExamFilePath
                                                           + examVersion.ExamForms[0].ExamFormFileName,
                MaxAllowedInvolvedTime = Convert.ToDouble(examVersion.ExamForms[0].MaxAllowedInvolvedTime)
            };

            if (tempProduct.Visible)
            {
                suite.Visible = true;
            }

            if (tempProduct.ExamApplicationInstalled)
            {
                suite.SuiteInstalled = true;
            }

            if (tempProduct.HasInventory)
            {
                suite.HasInventory = true;
            }

            if (tempProduct.ConfigTest)
            {
                suite.ConfigTest = true;
            }

            // Sparse trees drop products that are not visible, but their flags have already been
            // copied onto the suite.
            if (isSparse && !tempProduct.Visible) return null;
            return tempProduct;
        }

        public static bool IsExamApplicationInstalled(ExamVersion examVersion, List<ApplicationVersion> appCls)
        {
            // An IT exam without an ITD test name is never counted as installed.
            if (examVersion.DeliveryMethodID == (int)ExamType.ITExam && String.IsNullOrEmpty(examVersion.ITDTestName))
            {
                return false;
            }

            // A LAN master, a version with no process name, or the exam manager's own install
            // check each count as installed.
            if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration?.LANType == LanType.Master ||
                String.IsNullOrEmpty(examVersion.ApplicationProcessName) ||
                TELBEZOExamManager.Instance.IsApplicationInstalledForProduct(appCls, examVersion.ApplicationProcessName, examVersion.DeliveryMethodID, examVersion.ITDTestName))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
