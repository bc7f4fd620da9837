/*
 * Update-service settings (server, language, proxy, LAN, scheduling, offline config and a QA
 * flag), with a method that merges values from another instance.
 */
namespace Obvorix.Data.UpdateServices
{
    public class Settings
    {
        public string Server { get; set; }
        public string Language { get; set; }
        public ProxySettings Proxy { get; set; }
        public LANConfig LanConfig { get; set; }
        public Scheduling SchedulingConfig { get; set; }
        public bool IsFirstTimeSync { get; set; }
        public Offline OfflineCfg { get; set; }
        public bool QAUpdate { get; set; } = true;

        /// <summary>
        /// data must be non-null. Proxy and LanConfig are reassigned, so they refer to data's
        /// objects instead of copies, while IsFirstTimeSync and OfflineCfg stay untouched.
        /// </summary>
        public void UpdateSettings(Settings data)
        {
            this.Server = data.Server;
            this.Language = data.Language;
            this.Proxy = data.Proxy;
            this.LanConfig = data.LanConfig;

            // Only AutoUpdate (when non-null), UpdateInterval and UpdateTime are merged, the other
            // scheduling fields keep their local values, and a null incoming SchedulingConfig
            // changes nothing.
            if (data.SchedulingConfig != null)
            {
                if (this.SchedulingConfig == null)
                    this.SchedulingConfig = new Scheduling();

                if (data.SchedulingConfig?.AutoUpdate != null)
                    this.SchedulingConfig.AutoUpdate = data.SchedulingConfig.AutoUpdate;
                this.SchedulingConfig.UpdateInterval = data.SchedulingConfig.UpdateInterval;
                this.SchedulingConfig.UpdateTime = data.SchedulingConfig.UpdateTime;
            }
            this.QAUpdate = data.QAUpdate;
        }
    }
}
