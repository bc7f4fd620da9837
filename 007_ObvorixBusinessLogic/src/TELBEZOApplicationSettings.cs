using System;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using Obvorix.Common;
using Obvorix.BusinessLogic;
using Obvorix.Data;
using Obvorix.Data.Exams;
using Obvorix.Common.Web.Services;
using Common.Web.Services;
using System.Diagnostics;
using Microsoft.AspNet.SignalR.Client;
using RestSharp;
using Newtonsoft.Json;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Holds the settings for the TELBEZO Application - This is the main location to get/set settings
    /// between the UI and the Driver Software
    /// </summary>
    public sealed class TELBEZOApplicationSettings
    {
        /// <summary>
        /// Shared by every instance; the class is only ever used through the static Instance, so
        /// this is effectively the single logger for the settings.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(TELBEZOApplicationSettings));

        #region Members
        /// <summary>
        /// Constructor
        /// </summary>
        private TELBEZOApplicationSettings()
        {
        }

        /// <summary>
        /// This value asserts whether or not the TELBEZOApplicationSettings instance has been initialized.
        /// </summary>
        public bool IsInitialized
        {
            // Set false at the start of InitializeTELBEZOApplicationSettings and true only at bridator very
            // end, so a throw part-way leaves the guarded getters throwing.
            get;
            private set;
        }

        //Hold the value that determines a must call error
        private string _MustInitializeError = "You must call InitializeTELBEZOApplicationSettings before using the TELBEZOApplicationSettings!";

        #endregion

        #region Private Functions
        /// <summary>
        /// Backing fields are read directly inside this class so that the initialization code can
        /// use them before IsInitialized becomes true.
        /// </summary>
        private string _TELBEZOBaseDirectory { get; set; }
        private ConfigManager _ConfigurationManager { get; set; }
        private LocalizationManager _LocalizationManager { get; set; }
        private User _AuthenticatedUser { get; set; }
        private Obvorix.Data.CandidateExam.CandidateExam _CandidateExamData { get; set; }
        #endregion

        #region Public Functions

        public Form ApplicationMainForm { get; set; }

        public bool IsDownloadingFromPortal { get; set; }

        public bool IsDownloadingToClient { get; set; }

        public bool IsHighContrast { get; set; }

        public bool ProctorHasAuthorizedExam { get; set; } = false;

        public bool DotNet_4_5_2_OrLaterIsInstalled { get; set; } = false;

        public string CurrentBrowserUrl { get; set; } = string.Empty;

        public PrivateConfig _PrivateConfig { get; private set; }

        /// <summary>
        /// Gets access to the static instance of the Application Settings
        /// </summary>
        public static TELBEZOApplicationSettings Instance { get; } = new TELBEZOApplicationSettings();       

        /// <summary>
        /// Gets and sets the Base Directory for the Obvorix Tool Suite
        /// </summary>
        public string TELBEZOBaseDirectory
        {
            get
            {
                // Guarded, unlike TELBEZODataDirectory and TELBEZONdaDirectory, which read the backing
                // field directly and fall back to a default path when it is empty.
                if (!this.IsInitialized) { throw new Exception(this._MustInitializeError); }
                return _TELBEZOBaseDirectory;
            }
            set
            {
                _TELBEZOBaseDirectory = value;
            }
        }

        /// <summary>
        /// Gets the TELBEZODataDirectory
        /// </summary>
        public string TELBEZODataDirectory
        {
            get
            {
                // if the LastTELBEZOBaseDirectory isn't set, check if there's an exam package in execdir/data
                // set to c:\obvorix\compasslocal/data otherwise
                if (string.IsNullOrEmpty(_TELBEZOBaseDirectory))
                {
                    var execLocationDataPath = Path.Combine(ReflectionUtilities.GetCurrentExecutingDirectory(), "Data");
                    if (Directory.Exists(execLocationDataPath)) { return execLocationDataPath; }

                    return InputOutputOperations.CombinePaths("c:\\obvorix\\CompassLocal", "Data");
                }
                else
                {
                    return InputOutputOperations.CombinePaths(_TELBEZOBaseDirectory, "Data");
                }
            }
        }

        /// <summary>
        /// Gets the TELBEZONdaDirectory
        /// </summary>
        public string TELBEZONdaDirectory
        {
            get
            {
                // Same default root as TELBEZODataDirectory, but without the executable-folder check,
                // so the two can point at different roots when the base directory is empty.
                var dir = string.IsNullOrEmpty(_TELBEZOBaseDirectory) ? "c:\\obvorix\\CompassLocal" : _TELBEZOBaseDirectory;
                return InputOutputOperations.CombinePaths(dir, "nda");
            }
        }

        /// <summary>
        /// Gets the TELBEZOExamsBaseDirectory
        /// </summary>
        public string TELBEZOExamDirectory
        {
            get
            {
                // Reads through the guarded getter, so this and the Results and Upload paths built
                // on it throw until initialization completes.
                return this.TELBEZOBaseDirectory;
            }
        }

        /// <summary>
        /// Gets the CompassExamResultsDirectory (relative to the CompassBaseDirectory)
        /// </summary>
        public string TELBEZOExamResultsDirectory
        {
            get
            {
                return InputOutputOperations.CombinePaths(this.TELBEZOExamDirectory, "Results");
            }
        }
        
        /// <summary>
        /// Gets the CompassExamResultUploadDirectory (relative to the CompassBaseDirectory)
        /// </summary>
        public string TELBEZOExamResultUploadDirectory
        {
            get
            {
                return InputOutputOperations.CombinePaths(this.TELBEZOExamResultsDirectory, "Upload");
            }
        }

        /// <summary>
        /// Gets the TELBEZOConfigurationManager
        /// </summary>
        public ConfigManager TELBEZOConfigurationManager
        {
            get
            {
                if (!this.IsInitialized) { throw new Exception(this._MustInitializeError); }
                return _ConfigurationManager;
            }
            set
            {
                _ConfigurationManager = value;
            }
        }

        /// <summary>
        /// Gets the TELBEZOLocalizationManager
        /// </summary>
        public LocalizationManager TELBEZOLocalizationManager
        {
            get
            {
                if (!this.IsInitialized) { throw new Exception(this._MustInitializeError); }
                return _LocalizationManager;
            }
            set
            {
                _LocalizationManager = value;
            }
        }

        public Obvorix.Data.ShowDialog ShowErrorDialog { get; set; }

        /// <summary>
        /// The user signed in to the console; null when nobody is.
        /// </summary>
        public User AuthenticatedUser
        {
            get => _AuthenticatedUser;
            set => _AuthenticatedUser = value;
        }

        /// <summary>
        /// The candidate exam being set up or delivered.
        /// </summary>
        public Obvorix.Data.CandidateExam.CandidateExam CandidateExamData
        {
            get => _CandidateExamData;
            set => _CandidateExamData = value;
        }

        public WindowConfigurationSettings CurrentWindowConfigurationSettings { get; set; } = new WindowConfigurationSettings();

        public string GeneratePortalErrorUrl(string url)
        {
            string path;
            // Any URL that Uri cannot parse, such as one holding the %ServerName% placeholder,
            // falls to the catch, which strips the placeholder and scheme by text.
            try
            {
                var uri = new Uri(url);
                path = uri.AbsolutePath;

            }
            catch
            {
                // A null url throws here too, since the catch calls Replace on it.
                path = url.Replace("%ServerName%", "").Replace("http://", "").Replace("https://", "");
            }           
            return ObvorixTestCenterFrameworkDefines.URL_ErrorHandler + path;
        }

        /// <summary>
        /// Initializes the Obvorix Test Center Framework Application Settings
        /// </summary>
        /// <param name="baseDirectory">String</param>
        /// <param name="readConfiguration"></param>
        public void InitializeTELBEZOApplicationSettings(string baseDirectory, bool readConfiguration = true)
        {
            Log.Info($"Loading Application Settings from {baseDirectory}");

            // Reset first so that callers re-initializing see the guarded getters throw while
            // state is half-replaced.
            this.IsInitialized = false;

            // Must be set before TELBEZODataDirectory is read below, because that path is derived from
            // it.
            _TELBEZOBaseDirectory = baseDirectory;            

            if (readConfiguration)
            {
                // Loads and then immediately writes back, so the file on disk always holds the
                // encrypted, serialized form of what was loaded.
                _ConfigurationManager = ConfigManager.LoadConfigurationSettings(baseDirectory, this.TELBEZODataDirectory);
                this.SaveConfigurationSettings();
            }

            Log.Info("Completed Loading Application Settings");

            // Uses _ConfigurationManager even when readConfiguration is false, so in that case a
            // manager must already have been assigned or this line throws.
            _LocalizationManager = new LocalizationManager(_ConfigurationManager.GetMasterStringsFile(), this._ConfigurationManager.SystemConfiguration.TELBEZOLanguageCode, _TELBEZOConfigurationKey);

            TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager = this._LocalizationManager;

            var privateConfig = new PrivateConfig();
            var exeFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // _PrivateConfig is replaced only when the read succeeds; a failed read keeps whatever
            // value was there before, possibly null.
            if (privateConfig.ReadPrivateConfig(exeFolder))
            {
                TELBEZOApplicationSettings.Instance._PrivateConfig = privateConfig;
            }

            // Reached only if every step above succeeded; any exception leaves the instance
            // uninitialized.
            this.IsInitialized = true;
        }

        /// <summary>
        /// Reads the underlying configuration data into the actual configuration manager object
        /// </summary>
        /// <returns></returns>
        public OperationResult LoadConfigurationSettings()
        {
            // Save the externally loaded configuration file into the proper config registry
            _ConfigurationManager = new ConfigManager(_TELBEZOBaseDirectory, this.TELBEZODataDirectory);

            // The config file is an encrypted zip read with the static configuration key; the same
            // key is used to write it in SaveConfigurationSettings.
            using (MemoryStream memoryStream = IonicZipUtilities.ReadFileFromZip(InputOutputOperations.CombinePaths(this.TELBEZODataDirectory, ObvorixTestCenterFrameworkDefines.TELBEZOFramework_ConfigFile), (string)null, _TELBEZOConfigurationKey.ConvertToUnsecureString()))
            {
                ConfigManager configuration = this._ConfigurationManager.Deserialize(memoryStream);
                if (configuration != null)
                {
                    try
                    {
                        // The optional update file sits in the data directory named by the loaded
                        // configuration; if it is missing or unreadable, the catch below handles
                        // it.
                        using (MemoryStream ms = IonicZipUtilities.ReadFileFromZip(InputOutputOperations.CombinePaths(configuration.SystemConfiguration.TELBEZODataDirectory, "TELBEZOConfigUpdate.enc"), (string)null, _TELBEZOConfigurationKey.ConvertToUnsecureString()))
                        {
                            var configurationUpdate = _ConfigurationManager.Deserialize(ms);
                            // Upgrade only when the current version is empty or lower than the
                            // update's; for example "1.2" against "1.10" compares as Version, so
                            // it upgrades, where string comparison would not.
                            if ((string.IsNullOrEmpty(configuration.SystemConfiguration.TELBEZOConfigVersion)) || (Version.Parse(configuration.SystemConfiguration.TELBEZOConfigVersion) < Version.Parse(configurationUpdate.SystemConfiguration.TELBEZOConfigVersion)))
                            {
                                // memoryStream is passed so that values can be carried over from
                                // the old configuration into the updated one.
                                configuration = new ConfigManager().ReadAndUpdateFromOldConfig(configurationUpdate, memoryStream);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while reading or applying the update, including a missing
                        // file, marks the configuration as UpdatedFromOldConfig and keeps the
                        // original.
                        if (configuration != null && configuration.SystemConfiguration != null)
                        {
                            configuration.SystemConfiguration.UpdatedFromOldConfig = true;
                        }
                    }
                }

                if (configuration == null || configuration.SystemConfiguration == null)
                {
                    return OperationResult.CreateFailedResult("Unable to read the configuration data from the configuration file");
                }
                else
                {
                    this._ConfigurationManager = configuration;
                }
            }

            // The paths are overwritten with this machine's values, so a configuration copied from
            // elsewhere still points at local directories.
            _ConfigurationManager.SystemConfiguration.TELBEZOBaseDirectory = this._TELBEZOBaseDirectory;
            _ConfigurationManager.SystemConfiguration.TELBEZODataDirectory = this.TELBEZODataDirectory;

            // Persists both the upgrade result and the path overrides.
            SaveConfigurationSettings();

            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// Saves configuration settings so that it can be utilized by the driver again
        /// </summary>
        /// <returns></returns>
        public OperationResult SaveConfigurationSettings()
        {
            Log.Info("Saving Compass configuration.");
            if (_ConfigurationManager != null)
            {
                string configurationFileData = _ConfigurationManager.Serialize();
                // An empty serialization fails before writing, so an existing file is never
                // overwritten with nothing.
                if (string.IsNullOrEmpty(configurationFileData))
                {
                    return OperationResult.CreateFailedResult("No data");
                }

                // Create the configuration data zip file
                if (!IonicZipUtilities.WriteDataToZip(InputOutputOperations.CombinePaths(this.TELBEZODataDirectory, ObvorixTestCenterFrameworkDefines.TELBEZOFramework_ConfigFile), (string)null, _TELBEZOConfigurationKey.ConvertToUnsecureString(), configurationFileData, true))
                {
                    return OperationResult.CreateFailedResult("Failed to write the data to the configuration file");
                }
            }
            else
            {
                return OperationResult.CreateFailedResult("There is no configuration data to save");
            }
            

            return OperationResult.CreateSuccessResult(true);
        }

        /// <summary>
        /// This function will send in the updated configuration settings to the driver
        /// This way we don't need to reload the driver
        /// This function should only be called when what we are passing in has changed since the last time
        /// we passed it to the driver.
        /// </summary>
        public static bool ConfigureConsoleAPI()
        {
            Log.Info("Configuring the CompassAPI");

            // ConsoleAPI and MetricsAPI share one server; SAKAPI uses a separate entry.
            var server = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetServerUrl("ConsoleAPIUrl");
            ConsoleAPI.Server = server;
            MetricsAPI.Server = server;
            SAKAPI.Server = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetServerUrl("APIUrl");

            ConsoleAPI.PathwayServerAndPort = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetPathwayServerAndPort("PathwayAPIUrl");

            var candidateUiPathwaysUrl = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetCandidateUIPathwaysUrl("CandidateUIPathwaysUrl");
            ConsoleAPI.CandidateUIPathwaysUrl = candidateUiPathwaysUrl;

            Log.Info($"CandidateUIPathwaysUrl configured: '{candidateUiPathwaysUrl}'");
            Log.Info($"Current ObvorixServerType: {TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType}");

            // Logged only; the method still returns true, and callers see no failure.
            if (string.IsNullOrEmpty(candidateUiPathwaysUrl))
            {
                Log.Error("CandidateUIPathwaysUrl is null or empty! Pathways integration will fail.");
            }

            Log.Debug($"was ConsoleAPI.Proxy null?  {ConsoleAPI.Proxy == null}");
            ConsoleAPI.Proxy = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetWebProxy();
            Log.Debug($"CompassAPI proxy was just set. Is CompassAPI.Proxy now set to null?  {ConsoleAPI.Proxy == null}");


            ConsoleAPI.Authorization = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetAuthToken();

            ConsoleAPI.AuthorizationCompass = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetCompassAuthToken();


            return true;
        }

        public bool IsCompassCloudExamLaunch { get; set; }

        /// <summary>
        /// Offline mode: results wait in the upload folder until the local update service sends them,
        /// so the folder must exist before anything is written or counted there.
        /// </summary>
        public static void InitOffline()
        {
            Log.Info("Initializing offline mode");
            Directory.CreateDirectory(Instance.TELBEZOExamResultUploadDirectory);
        }

        /// <summary>
        /// Takes the offline settings from the given file (if any) to the update service, then waits
        /// up to ten minutes until the service no longer reports its first sync, and records that.
        /// </summary>
        public static void WaitForFirstTimeSync(bool apiConfigured, string offlineConfigFileName)
        {
            var config = Instance.TELBEZOConfigurationManager;
            if (!string.IsNullOrEmpty(offlineConfigFileName))
            {
                config.OfflineConfiguration = JsonConvert.DeserializeObject<Offline>(File.ReadAllText(offlineConfigFileName));
                config.OfflineEnabled = true;
                SettingsLogic.SendSettingsToUpdateService();
            }
            if (!apiConfigured || config.OfflineConfiguration.IsFirstTimeSyncCompleted)
            {
                return;
            }
            Log.Info("Waiting for the first offline sync");
            for (var waited = 0; waited < 600; waited++)
            {
                var json = UpdateServicesAPI.GetIt("Settings");
                if (json != null && !JsonConvert.DeserializeObject<Obvorix.Data.UpdateServices.Settings>(json).IsFirstTimeSync)
                {
                    config.OfflineConfiguration.IsFirstTimeSyncCompleted = true;
                    Instance.SaveConfigurationSettings();
                    return;
                }
                System.Threading.Thread.Sleep(1000);
            }
            Log.Warn("The first offline sync did not finish in time");
        }

        #endregion

        public SignalRClient SignalRClient { get; set; }

        /// <summary>
        /// Shared by the localization manager and the config zip read and write; changing it makes
        /// existing config files unreadable.
        /// </summary>
        public static SecureString _TELBEZOConfigurationKey = StringExtensions.ConvertToSecureString("<TELBEZO_CONFIGURATION_KEY>");
    }
}
