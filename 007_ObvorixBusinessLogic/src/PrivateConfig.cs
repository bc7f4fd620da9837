/*
 * Loads optional settings from a JSON file in a fixed subfolder of the given console directory,
 * deserializing it into PrivateConfigData. privateCfgData is only set after a successful
 * ReadPrivateConfig call.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Obvorix.BusinessLogic
{
    public class PrivateConfig
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PrivateConfig));
        private const string configFileName = "cfg.json";
        private const string configFileDir = "SuperSecret";

        public PrivateConfigData privateCfgData
        {
            get;
            private set;
        }

        public bool ReadPrivateConfig(string ConsoleDir)
        {
            // Backslash-joined path, e.g. console dir C:\App gives C:\App\SuperSecret\cfg.json.
            string cfgFile = ConsoleDir + "\\" + configFileDir + "\\" + configFileName;
            if (!File.Exists(cfgFile))
            {
                // A missing file is not logged and leaves privateCfgData unchanged.
                return false;
            }

            try
            {
                using (StreamReader r = new StreamReader(cfgFile))
                {
                    string json = r.ReadToEnd();
                    privateCfgData = JsonConvert.DeserializeObject<PrivateConfigData>(json);
                }
            }
            catch (Exception exc)
            {
                // Read or parse failures are logged and returned as false instead of thrown.
                Log.Error(exc);
                return false;
            }

            return true;
        }
    }

}
