/*
 * Builds the settings payload posted to the update service and reads its scheduling back.
 * GetUpdateServiceSettings gathers server URL, language, LAN, proxy and offline values from the
 * shared configuration manager. GetScheduling supplies the schedule, letting command-line values
 * override the configured ones. ReadSettingsFromUpdateService fetches the stored settings JSON and
 * turns its scheduling part into an UpdateScheduler.
 */
using System;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.UpdateServices;
using Obvorix.Data.Enums;
using log4net;
using Newtonsoft.Json;

namespace Obvorix.BusinessLogic
{
    public class SettingsLogic
    {
        static ILog Log = LogManager.GetLogger(typeof(SettingsLogic));

        /// <summary>
        /// Read through the application settings singleton on every access, so later configuration
        /// changes show up in the next payload.
        /// </summary>
        private static ConfigManager Config => TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;

        public static void SendSettingsToUpdateService(ArgumentParser argParser = null)
            => UpdateServicesAPI.PostIt(GetUpdateServiceSettings(argParser));

        public static void SendArgumentsToUpdateService(string[] args)
            => UpdateServicesAPI.PostIt("Settings/ConsoleArgs", args);

        public static UpdateScheduler ReadSettingsFromUpdateService()
        {
			var json = UpdateServicesAPI.GetIt("Settings");

            // An empty response, or settings without a scheduling section, yields a default
            // UpdateScheduler.
            if (!string.IsNullOrEmpty(json))
			{
				var obj = (Settings)JsonConvert.DeserializeObject(json, typeof(Settings));

                if (obj.SchedulingConfig != null)
				{
					return new UpdateScheduler
					{
						AutoUpdate = obj.SchedulingConfig.AutoUpdate ?? true,
						UpdateInterval = obj.SchedulingConfig.UpdateInterval,
						UpdateTime = obj.SchedulingConfig.UpdateTime
					};
				}
            }
            return new UpdateScheduler();
        }

        public static Settings GetUpdateServiceSettings(ArgumentParser argParser = null)
            => new Settings
            {
                Server = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetServerUrl("URL_ConsoleUpdateServices", (ObvorixTestCenterFrameworkDefines.ObvorixServerTypes)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType),
                Language = Config.SystemConfiguration.TELBEZOLanguageCode,
                 
                LanConfig = new LANConfig
                {
                    LANServerAddress = Config.LANConfiguration.LANServerAddress,
                    LANServerPort = Config.LANConfiguration.LANServerPort,
                    LANType = Config.LANConfiguration.LANType.Value,
                    ClientUrl = Config.LANConfiguration.LANType != default(LanType) ? Config.LANConfiguration.ClientUrl : ""
                },
                Proxy = (ProxySettings)Config.ProxyConfiguration,
                SchedulingConfig = GetScheduling(argParser),
                OfflineCfg = Config.OfflineConfiguration
            };

        public static Scheduling GetScheduling(ArgumentParser argParser)
        {
            var scheduling = new Scheduling();

            try
            {
                // Only the time of day is kept: "14:30" parses to today at 14:30 and becomes a
                // TimeSpan of 14:30:00. A missing or unparseable value falls back to the
                // configured time.
                var dt = DateTime.TryParse(argParser?.UpdateTime, out DateTime time);
                if (string.IsNullOrEmpty(argParser?.UpdateTime) || !dt)
                {
                    scheduling.UpdateTime = Config.SchedulingConfig.UpdateTime;
                }
                else
                {
                    scheduling.UpdateTime = new TimeSpan(0, time.Hour, time.Minute, time.Second, time.Millisecond);
                }

                // No schedule argument keeps both the configured AutoUpdate flag and interval.
                if (string.IsNullOrEmpty(argParser?.UpdateSchedule))
                {
                    scheduling.AutoUpdate = Config.SchedulingConfig.AutoUpdate;
                    scheduling.UpdateInterval = Config.SchedulingConfig.UpdateInterval;
                }
                else if (argParser.UpdateSchedule.ContainsIgnoreCase("Manual"))
                {
                    scheduling.AutoUpdate = false;
                    scheduling.UpdateInterval = TimeSpan.FromDays(0);
                }
                else if (argParser.UpdateSchedule.ContainsIgnoreCase("Weekly"))
                {
                    scheduling.AutoUpdate = true;
                    scheduling.UpdateInterval = TimeSpan.FromDays(7);
                }
                else
                {
                    scheduling.AutoUpdate = true;
                    scheduling.UpdateInterval = TimeSpan.FromDays(1);
                }
            }
            catch (Exception e)
            {
                Log.Warn("Exception thrown attempting to create scheduling arguments to be sent to ObvorixNow. Using Defaults.", e);
                scheduling.AutoUpdate = Config.SchedulingConfig.AutoUpdate;
                scheduling.UpdateInterval = Config.SchedulingConfig.UpdateInterval;
                scheduling.UpdateTime = Config.SchedulingConfig.UpdateTime;
            }

            return scheduling;
        }
    }
}
