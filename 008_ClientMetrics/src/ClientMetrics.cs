/*
 * Builds one snapshot of machine, network, .NET, screen and Office data for a center, and can save
 * it as JSON. GatherMetrics fills a Metrics object from the helper classes and writes it only when
 * a path is given. Gathering happens outside the try, so its exceptions reach the caller, while a
 * failed write turns the result into null.
 */
using Obvorix.Common.Metrics;
using Common.Metrics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.IO;
using System.Linq;

namespace ClientMetrics
{
    public class ClientMetrics
    {
        /// <summary>
        /// This function gathers basic machine/network info (and writes a file, optional if needed, on the program that is using it)
        /// </summary>
        /// <param name="CenterID"></param>
        /// <param name="path">optional</param>
        /// <returns></returns>
        public Metrics GatherMetrics(string CenterID, string path = null)
        {
            OperatingSystemMetrics os = new OperatingSystemMetrics();

            // DotNetVersion takes the last list entry, which is the 4.5-or-later description when
            // one exists, because GetDotNetVersions appends it after the sorted older entries.
            Metrics metrics = new Metrics
            {
                CenterId = CenterID,
                MachineId = NetworkMetrics.GetMacAddress(),
                MachineName = os.MachineName,
                DotNetVersion = new DotNetMetrics().GetDotNetVersions().ToList().LastOrDefault(),
                System = new OperatingSystemMetrics(),
                NetworkInfo = new NetworkMetrics(),
                ScreenData = os.GetScreenInfo(),
                OfficeVersions = new MosMetrics().GetOfficeVersion(),
                OfficeData = OfficeValidation.CheckOfficeCompatibility()
            };

            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    // The path is used as a plain prefix, so it needs a trailing separator:
                    // "C:\out\" gives C:\out\<MAC>_Metrics.json.
                    File.WriteAllText(path + metrics.NetworkInfo.MAC + "_Metrics.json", JsonConvert.SerializeObject(metrics, new JavaScriptDateTimeConverter()));
                }

                return metrics;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
