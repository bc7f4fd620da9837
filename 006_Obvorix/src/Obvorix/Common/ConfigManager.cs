using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using Newtonsoft.Json;
using Obvorix.Data;
using Obvorix.Data.Enums;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;

namespace Obvorix.Common
{
    /// <summary>
    /// The client's configuration: the nested settings below, kept as JSON in the password-protected
    /// zip Data\TELBEZOConfig.enc, and the server URLs per server type.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// The key of the configuration zip; the same value as TELBEZOApplicationSettings holds.
        /// </summary>
        public static SecureString _TELBEZOConfigurationKey = StringExtensions.ConvertToSecureString("<TELBEZO_CONFIGURATION_KEY>");

        public const string MasterStringsFile = "TELBEZOStrings_{0}.enc";

        public class SystemConfigurationSettings
        {
            public string TELBEZOLanguageCode { get; set; } = nameof(Languages.ENU);
            /// <summary>
            /// An ObvorixServerTypes value.
            /// </summary>
            public int ObvorixServerType { get; set; } = (int)ObvorixServerTypes.Production;
            public string TELBEZOConfigVersion { get; set; }
            public string TELBEZOBaseDirectory { get; set; }
            public string TELBEZODataDirectory { get; set; }
            public bool UpdatedFromOldConfig { get; set; }
            public bool ClientMetricUpload { get; set; }
        }

        public class PasswordSettings
        {
            public ProtectedCredentials ConsoleService { get; set; }
            public ProtectedCredentials CompassService { get; set; }
            public string DnR { get; set; }
        }

        [JsonIgnore]
        public string BaseDirectory { get; set; }

        [JsonIgnore]
        public string DataDirectory { get; set; }

        public SystemConfigurationSettings SystemConfiguration { get; set; } = new SystemConfigurationSettings();
        public LANConfig LANConfiguration { get; set; } = new LANConfig();
        public DSFProxyConfiguration ProxyConfiguration { get; set; } = new DSFProxyConfiguration();
        public UpdateScheduler SchedulingConfig { get; set; } = new UpdateScheduler();
        public Offline OfflineConfiguration { get; set; } = new Offline();
        public QAConfigurationSettings QAConfiguration { get; set; } = new QAConfigurationSettings();
        public TELBEZORole CurrentTestCenter { get; set; }
        public List<TELBEZORole> AvailableCenters { get; set; } = new List<TELBEZORole>();
        public ProtectedCredentials ImpersonationCredentials { get; set; }
        public ConsoleAdminCreds ConsoleAdmin { get; set; }
        public PasswordSettings Passwords { get; set; } = new PasswordSettings();
        public bool OfflineEnabled { get; set; }
        public bool MigrateComplete { get; set; }

        /// <summary>
        /// Server URLs by server type name (Production, Stage, ...) and key (ConsoleAPIUrl, ...).
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ServerUrls { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The update schedule, as remote logging names it.
        /// </summary>
        [JsonIgnore]
        public UpdateScheduler UpdateSettings => SchedulingConfig;

        public ConfigManager()
        {
        }

        public ConfigManager(string baseDirectory, string dataDirectory)
        {
            BaseDirectory = baseDirectory;
            DataDirectory = dataDirectory;
        }

        #region Load and save

        /// <summary>
        /// Reads Data\TELBEZOConfig.enc; a missing or unreadable file gives the defaults, which the
        /// caller then saves.
        /// </summary>
        public static ConfigManager LoadConfigurationSettings(string baseDirectory, string dataDirectory)
        {
            var manager = new ConfigManager(baseDirectory, dataDirectory);
            ConfigManager loaded = null;
            try
            {
                using (var stream = IonicZipUtilities.ReadFileFromZip(Path.Combine(dataDirectory, TELBEZOFramework_ConfigFile), null, _TELBEZOConfigurationKey.ConvertToUnsecureString()))
                {
                    loaded = manager.Deserialize(stream);
                }
            }
            catch (Exception)
            {
            }
            manager = loaded ?? manager;
            manager.BaseDirectory = baseDirectory;
            manager.DataDirectory = dataDirectory;
            manager.SystemConfiguration.TELBEZOBaseDirectory = baseDirectory;
            manager.SystemConfiguration.TELBEZODataDirectory = dataDirectory;
            return manager;
        }

        /// <summary>
        /// Reads a configuration from the stream's start and leaves the stream open; null for no
        /// stream.
        /// </summary>
        public ConfigManager Deserialize(MemoryStream stream)
        {
            if (stream == null)
            {
                return null;
            }
            stream.Position = 0;
            var configuration = JsonConvert.DeserializeObject<ConfigManager>(stream.ConvertMemoryStreamToJSON());
            if (configuration != null)
            {
                configuration.BaseDirectory = BaseDirectory;
                configuration.DataDirectory = DataDirectory;
            }
            return configuration;
        }

        public string Serialize() => JsonConvert.SerializeObject(this, Formatting.Indented);

        /// <summary>
        /// Writes the settings as TELBEZOConfig.enc in the data directory.
        /// </summary>
        public OperationResult SaveConfigurationSettings(string dataDirectory, ConfigManager settings)
        {
            var written = IonicZipUtilities.WriteDataToZip(Path.Combine(dataDirectory, TELBEZOFramework_ConfigFile), null, _TELBEZOConfigurationKey.ConvertToUnsecureString(), settings.Serialize(), true);
            return written ? OperationResult.CreateSuccessResult(true) : OperationResult.CreateFailedResult("Failed to write the configuration file");
        }

        public OperationResult UpdateConfigurationSettings(string dataDirectory, ConfigManager settings) => SaveConfigurationSettings(dataDirectory, settings);

        /// <summary>
        /// Takes a newer default configuration and carries this machine's settings over from the old
        /// configuration in the stream; the new server URLs, QA settings and version stay.
        /// </summary>
        public ConfigManager ReadAndUpdateFromOldConfig(ConfigManager newConfiguration, MemoryStream oldConfigurationStream)
        {
            var old = Deserialize(oldConfigurationStream);
            if (old != null)
            {
                newConfiguration.SystemConfiguration.TELBEZOLanguageCode = old.SystemConfiguration?.TELBEZOLanguageCode ?? newConfiguration.SystemConfiguration.TELBEZOLanguageCode;
                newConfiguration.SystemConfiguration.ObvorixServerType = old.SystemConfiguration?.ObvorixServerType ?? newConfiguration.SystemConfiguration.ObvorixServerType;
                newConfiguration.SystemConfiguration.ClientMetricUpload = old.SystemConfiguration?.ClientMetricUpload ?? false;
                newConfiguration.LANConfiguration = old.LANConfiguration ?? newConfiguration.LANConfiguration;
                newConfiguration.ProxyConfiguration = old.ProxyConfiguration ?? newConfiguration.ProxyConfiguration;
                newConfiguration.SchedulingConfig = old.SchedulingConfig ?? newConfiguration.SchedulingConfig;
                newConfiguration.OfflineConfiguration = old.OfflineConfiguration ?? newConfiguration.OfflineConfiguration;
                newConfiguration.CurrentTestCenter = old.CurrentTestCenter;
                newConfiguration.AvailableCenters = old.AvailableCenters ?? newConfiguration.AvailableCenters;
                newConfiguration.ImpersonationCredentials = old.ImpersonationCredentials;
                newConfiguration.ConsoleAdmin = old.ConsoleAdmin ?? newConfiguration.ConsoleAdmin;
                newConfiguration.OfflineEnabled = old.OfflineEnabled;
                newConfiguration.MigrateComplete = old.MigrateComplete;
            }
            newConfiguration.SystemConfiguration.UpdatedFromOldConfig = true;
            return newConfiguration;
        }

        #endregion

        #region Settings

        public OperationResult UpdateCurrentTestCenter(TELBEZORole testCenter)
        {
            CurrentTestCenter = testCenter;
            return OperationResult.CreateSuccessResult(testCenter);
        }

        /// <summary>
        /// Takes a three-letter code such as FRA; an unknown code fails and changes nothing.
        /// </summary>
        public OperationResult UpdateLanguage(string languageCode)
        {
            if (!Enum.TryParse(languageCode, out Languages language) || !Enum.IsDefined(typeof(Languages), language))
            {
                return OperationResult.CreateFailedResult("Unknown language code " + languageCode);
            }
            SystemConfiguration.TELBEZOLanguageCode = language.ToString();
            return OperationResult.CreateSuccessResult(languageCode);
        }

        public void UpdateObvorixServerType(ObvorixServerTypes serverType) => SystemConfiguration.ObvorixServerType = (int)serverType;

        /// <summary>
        /// The configured language as a Languages number; English when the code is unknown.
        /// </summary>
        public int GetLanguage() =>
            (int)(Enum.TryParse(SystemConfiguration?.TELBEZOLanguageCode, out Languages language) ? language : Languages.ENU);

        /// <summary>
        /// The strings file of the configured language in the data directory.
        /// </summary>
        public string GetMasterStringsFile() =>
            Path.Combine(DataDirectory ?? SystemConfiguration.TELBEZODataDirectory ?? string.Empty, string.Format(MasterStringsFile, ((Languages)GetLanguage()).ToString()));

        #endregion

        #region Servers and credentials

        /// <summary>
        /// The URL stored under the key for the server type (the configured one when none is given);
        /// null when there is none.
        /// </summary>
        public string GetServerUrl(string key, ObvorixServerTypes? serverType = null)
        {
            var type = (serverType ?? (ObvorixServerTypes)SystemConfiguration.ObvorixServerType).ToString();
            foreach (var server in ServerUrls)
            {
                if (Enum.TryParse(server.Key, true, out ObvorixServerTypes stored) && stored.ToString() == type
                    && server.Value.TryGetValue(key, out var url))
                {
                    return url;
                }
            }
            return null;
        }

        /// <summary>
        /// Host and port of the URL, without scheme or path (callers put "https://" in front).
        /// </summary>
        public string GetObvorixServerBaseURL(string key, ObvorixServerTypes serverType)
        {
            var url = GetServerUrl(key, serverType);
            return url == null ? null : new Uri(url).Authority;
        }

        public string GetPathwayServerAndPort(string key)
        {
            var url = GetServerUrl(key);
            return url == null ? null : new Uri(url).Authority;
        }

        public string GetCandidateUIPathwaysUrl(string key) => GetServerUrl(key);

        public ServiceAuthorization GetAuthToken() => new ServiceAuthorization
        {
            UserName = Passwords?.ConsoleService?.Username ?? string.Empty,
            Password = Passwords?.ConsoleService?.Password ?? string.Empty
        };

        public CompassAuthorization GetCompassAuthToken() => new CompassAuthorization
        {
            UserName = Passwords?.CompassService?.Username ?? string.Empty,
            Password = Passwords?.CompassService?.Password ?? string.Empty
        };

        public ProtectedCredentials GetImpersonationCredentials() => ImpersonationCredentials;

        public ProtectedCredentials GetProxyCredentials() => ProxyConfiguration?.ProxyCredentials;

        public DSFWebProxy GetWebProxy() => ProxyConfiguration?.CreateWebProxy(GetProxyCredentials());

        #endregion

        #region Version information

        /// <summary>
        /// CompassVersion is the running program's file version; ObvorixNowVersion the update
        /// service's installed version, null when it is not installed.
        /// </summary>
        public static Dictionary<string, string> GetApplicationVersionInfo()
        {
            var program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return new Dictionary<string, string>
            {
                ["CompassVersion"] = FileVersionInfo.GetVersionInfo(program.Location).FileVersion,
                ["ObvorixNowVersion"] = RegistryUtilities.GetRegistryKeyValue(RegistryUtilities.UninstallKey + @"\ObvorixNow", "DisplayVersion", true),
                ["CommonVersion"] = FileVersionInfo.GetVersionInfo(typeof(ConfigManager).Assembly.Location).FileVersion
            };
        }

        public static Dictionary<string, string> GetVersionInfo() => GetApplicationVersionInfo();

        #endregion
    }
}
