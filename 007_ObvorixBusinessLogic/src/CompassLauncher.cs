using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Exams;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Launches one registration, or prepares a driver preload when no registration exists. Each
    /// instance is built for one of these paths only.
    /// </summary>
    public class CompassLauncher
    {
        /// <summary>
        /// Specific logger for the CompassLauncher class to aid in debugging.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(CompassLauncher));

        /// <summary>
        /// The ID of the candidate to retrieve CandidateExam registration data for.
        /// </summary>
        private readonly string _registrationID;

        /// <summary>
        /// Registration information retrieved from the Obvorix Portal.
        /// </summary>
        private readonly CompassRegistration _registration;

        /// <summary>
        /// The Candidate and Exam information for the specified registration from the Obvorix Portal.
        /// </summary>
        public CompassCandidateExam CandidateExam
        {
            get { return _candidateExam; }
        }
        private readonly CompassCandidateExam _candidateExam;

        /// <summary>
        /// Exam Version information for the specified registration from the Obvorix Portal. 
        /// </summary>
        private readonly ExamVersion _examVersion;

        /// <summary>
        /// Retrieves registration information from the Obvorix Portal and sets the application.
        /// </summary>
        /// <param name="registrationID">The ID of the registration to retreive record for.</param>
        /// <param name="driverPreload">True to prepare a driver preload without a registration.</param>
        public CompassLauncher(string registrationID, bool driverPreload = false)
        {
            // A preload leaves _registrationID, _registration and _candidateExam unset. Only
            // PrelaunchExam may be used afterwards, because LaunchExam reads _candidateExam.
            if (!driverPreload)
            {
                _registrationID = registrationID;
                _registration = GetDataFromPortal();
                ValidateRegistration(_registration);

                // ValidateRegistration has already thrown on empty lists, so First() cannot fail
                // here. Any extra entries after the first are ignored.
                _candidateExam = _registration.CandidateExam.First();
                _examVersion = _registration.ExamVersion.First();
                return;
            }

            //If no registration ID is supplied, this is a driver preload.
            //We don't have a registration ID because the launch happens at the testcenter level.
            //To get around this, and since we need to know and validate the driver available on the system,
            //we're requesting the list of exams based on the available test center, which is a public number.
            //This may change between releases!

            //Create fake data based on the available device
            var lang = ((Data.Enums.Languages)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetLanguage()).ToString();
            // The language comes from this machine's configuration, so the exam list, and the Word
            // 2016 entry picked from it, depends on the workstation's language setting.
            APIResult result = ConsoleAPI.GetExamsForTestCenter("90012606", lang, 7);
            var examList = (List<ExamVersion>)JsonConvert.DeserializeObject<List<ExamVersion>>(result.Data.ExamVersions.ToString());
            if (examList == null) throw new Exception("Unable to retrieve ExamVersion information from Obvorix Portal at this time.");
            // Picks the first version whose description contains both "Word" and "2016" and whose
            // DisplayName is exactly "Word". The match is case-sensitive, so a renamed listing
            // leaves no match and the next line throws.
            _examVersion = examList == null ? null : examList.Where(x => x.ExamVersionDesc.Contains("Word") && x.ExamVersionDesc.Contains("2016") && x.DisplayName.Equals("Word")).FirstOrDefault();
            if (_examVersion == null) throw new Exception("Unable to retrieve ExamVersion information for MOS 2016 for a driver preload");
        }

        /// <summary>
        /// Retrieves information from portal for the specified registration ID and maps to JSON object.
        /// </summary>
        /// <returns>An assigned CompassRegistration object based on registrationID property.</returns>
        private CompassRegistration GetDataFromPortal()
        {
            Log.Info($"Requesting candidate information from Obvorix Portal on {(ObvorixTestCenterFrameworkDefines.ObvorixServerTypes)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType}.");

            // Convert.ToInt32 throws FormatException for a non-numeric ID or OverflowException for
            // one past Int32 range, before any portal call is made.
            APIResult result = ConsoleAPI.LaunchExamByRegID(Convert.ToInt32(_registrationID));

            // Only ErrorCode 0 counts as success. Any other code falls through to the exception
            // below with the portal's messages.
            if (result != null && result.StatusInfo.ErrorCode == 0)
            {
                return (CompassRegistration)result.Data.ToObject<CompassRegistration>();
            }
            throw new ArgumentException("Unable to retrieve information from Obvorix web servers for Registration ID " + _registrationID + ".\r\n" +
                                            $"Error Code: {result.StatusInfo.ErrorCode}\r\n" +
                                                $"Friendly Message: {result.StatusInfo.FriendlyMessage}\r\n" +
                                                    $"Message returned: {result.StatusInfo.ErrorMessage}\r\n");
        }

        /// <summary>
        /// Assures all necessary data is complete and present for a launch.
        /// </summary>
        /// <param name="compassRegistration">The evaluated CompassRegistration after retrieval from the Obvorix Portal.</param>
        private void ValidateRegistration(CompassRegistration compassRegistration)
        {
            // Throws if either list from the portal is empty, so the constructor never holds a
            // registration without a candidate exam and an exam version.
            if (!compassRegistration.CandidateExam.Any())
                throw new InvalidOperationException("Unable to retrieve CandidateExam information from Obvorix Portal at this time for Registration ID " + _registrationID);

            if (!compassRegistration.ExamVersion.Any())
                throw new InvalidOperationException("Unable to retrieve ExamVersion information from Obvorix Portal at this time for Registration ID " + _registrationID +
                    ". It is possible that the ExamVersion has been updated since registration was created.");
        }

        /// <summary>
        /// Establishes the environment, test parameters, drivers, and launches the exam in testing mode.
        /// </summary>
        public void LaunchExam()
        {
            //Ensure the exam and driver to be used is present and up to date
            UpdateExam(_examVersion.PackageID.ToString());
            // The test center and language must be set before the driver is added and the exam
            // launched, because the launch reads them from the shared application settings.
            SetCurrentTestCenter();
            SetCurrentLanguage();

            //Add the drivers to the driver manager.
            //Note: if a driver is already loaded, it is returned, otherwise it is added.
            var driver = AddDriver();

            //Setup the launch
            TELBEZOExamManager.Instance.CompassLaunchByProduct(_registration, driver);
        }

        /// <summary>
        /// Establishes the environment, test parameters, drivers, and launches the exam in testing mode.
        /// </summary>
        public void PrelaunchExam()
        {
            Log.Info("Starting prelaunch");
            //Ensure the exam and driver to be used is present and up to date
            UpdateExam(_examVersion.PackageID.ToString());

            //Load the driver with fake user data
            SetFakeUserData();

            //Get the driver
            var driver = AddDriver();

            // Preload must be set before ExecuteExam so the driver runs as a cache load rather
            // than a real exam.
            driver.Preload = true;

            //Begin the driver cache load
            TELBEZOExamManager.Instance.ExecuteExam(_registration, driver, null, true, false);
            Log.Info("Prelaunch complete.");
        }

        /// <summary>
        /// Gets updates for the selected ExamPackage, including dependencies.
        /// </summary>
        /// <param name="examPackageID">The ExamPackageID for the parent desired package to update.</param>
        private void UpdateExam(string examPackageID)
        {
            Log.Info("Updating package " + _examVersion.PackageID + " and bridator dependencies for " + _examVersion.ExamVersionDesc);

            // The service answers with a JSON boolean string, so it is deserialized rather than
            // compared as text. Nothing is downloaded when no update is available.
            if (JsonConvert.DeserializeObject<bool>(UpdateServicesAPI.IsExamUpdateAvailable(examPackageID)))
            {
                // Only the parent package ID is passed. Dependencies are left to the update
                // service.
                UpdateServicesAPI.DownloadPackage(new List<string> { examPackageID }, false, true);
            }
        }

        /// <summary>
        /// Sets the CurrentTestCenter in the TELBEZOApplicationSettings object.
        /// </summary>
        private void SetCurrentTestCenter()
        {
            // The same testing center ID is used for both the ObvorixID and the CustomerID of the
            // current role.
            Log.Info($"Setting current Test Center from registration ID data to {_candidateExam.TestingCenterID}.");
            //Set the current test center for tracking up the chain
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter = new TELBEZORole
            {
                ObvorixID = _candidateExam.TestingCenterID.ToString(),
                CustomerID = _candidateExam.TestingCenterID.ToString()
            };
        }

        /// <summary>
        /// Sets the CurrentLanguage for the TELBEZOApplicationSettings object and for the exam environment.
        /// </summary>
        private void SetCurrentLanguage()
        {
            Log.Info($"Setting Language code to {_candidateExam.LanguageCode}.");
            //Set the current language for the application and exam
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = _candidateExam.LanguageCode.ToString();
        }

        /// <summary>
        /// Creates a driver and adds it to the DriverManager.
        /// </summary>
        /// <returns></returns>
        private Drivers.HostDriver AddDriver()
        {
            Log.Info("Adding exam driver");
            // The driver manager is updated before validation, so a failed ValidateDriver can
            // leave the driver added even though this call throws.
            var driver = DriverManager.Instance.AddDriver(_examVersion.ExamEngineID, _examVersion.ExamEngineFilePath, _examVersion.ExamEngineFileName, _examVersion.ExamFilePath);
            ValidateDriver(_examVersion);

            if (TELBEZOApplicationSettings.Instance.SignalRClient != null)
            {
                // Strips every "Driver" substring, then the "Exams\BRIDATOR_ITD\" prefix, then all
                // backslashes, leaving a short route prefix. For example,
                // "Exams\BRIDATOR_ITD\WordDriver\" becomes "Exams\BRIDATOR_ITD\Word\", then "Word\", then
                // "Word". The replacements are case-sensitive and run in this order.
                var driverFilePath = _examVersion.ExamEngineFilePath.Replace("Driver", "").Replace("Exams\\BRIDATOR_ITD\\", "").Replace("\\", "");
                TELBEZOApplicationSettings.Instance.SignalRClient.DriverURL = string.IsNullOrWhiteSpace(driverFilePath) ? "v1/Driver/" + _examVersion.ExamEngineFileName + "/" : driverFilePath + "/v1/Driver/" + _examVersion.ExamEngineFileName + "/";
            }

            return driver;
        }

        /// <summary>
        /// Ensures driver is present and available.
        /// </summary>
        /// <param name="examVersion"></param>
        public static void ValidateDriver(ExamVersion examVersion)
        {
            // Looks for the engine file under the console uninstall location from the registry,
            // not under the working directory, so ExamEngineFilePath must be relative to that
            // location.
            if (!File.Exists(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, examVersion.ExamEngineFilePath, examVersion.ExamEngineFileName)))
            {
                throw new System.IO.FileNotFoundException($"Could not find the driver file {examVersion.ExamEngineFileName} located in {Path.Combine(RegistryUtilities.ConsoleUninstallLocation, examVersion.ExamEngineFilePath)}");
            }

            // Ordinal case-insensitive match of the combined install path against each loaded
            // driver's DriverPath. A path that differs only by a trailing separator does not match
            // and throws, even when the file check above passed.
            if (!DriverManager.Instance.Drivers.Any(driver => Path.Combine(RegistryUtilities.ConsoleUninstallLocation, examVersion.ExamEngineFilePath).Equals(driver.DriverPath, StringComparison.InvariantCultureIgnoreCase)))
                throw new Exception($"Unable to detect {examVersion.ExamEngineFileName} installed on this machine at this time.");
        }

        /// <summary>
        /// Updates the CurrentTestCenter and SystemConfiguration language to test.
        /// </summary>
        private void SetFakeUserData()
        {
            //Set the current test center for tracking up the chain
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter = new TELBEZORole
            {
                ObvorixID = "90012606",
                CustomerID = "90012606"
            };

            //Set the current language for the application and exam
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode = ((Data.Enums.Languages)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetLanguage()).ToString();
        }

        /// <summary>
        /// Obsolete. Replaced by AddDriver with values from the JSON object.
        /// </summary>
        /// <returns></returns>
        private Product GetExamProduct()
        {
            var product = new Product
            {
                EngineID = _examVersion.ExamEngineID,
                Description = _examVersion.ExamVersionDesc,
                LaunchFileName = _examVersion.ExamForms[0].ExamFormFileName,
                ExamFileRunFrom = _examVersion.ExamFileRunFrom,
                PackageID = _examVersion.PackageID,
                ExamLevelID = _examVersion.ExamLevelID,
                ExamVersionID = _examVersion.ExamVersionID,
                ExamVersionObj = _examVersion,
                ExamForms = new List<ExamForm>(),
                FilePath = _examVersion.ExamFilePath
            };
            product.ExamForms.Add(_examVersion.ExamForms[0]);
            return product;
        }
    }
}
