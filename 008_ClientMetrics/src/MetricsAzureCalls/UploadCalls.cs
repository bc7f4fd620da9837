/*
 * Reads a log file, Base64-encodes it and hands it to the metrics API with its name, path and
 * server type, and reports the outcome as a completed task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Obvorix.Common;
using Obvorix.Common.Metrics;
using Obvorix.Common.Web.Services;
using log4net;

namespace ClientMetrics.MetricsAzureCalls
{
    public static class UploadCalls
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(UploadCalls));

        public static Task<bool> UploadOfficeCompatabilityFile(string path, string filename, int serverType)
        {
            try
            {
                if (!File.Exists(path))
                {
                    // A missing file gets one one-second wait. If the file is still absent,
                    // ReadAllBytes throws and the method logs the error and returns false.
                    System.Threading.Thread.Sleep(1000);
                }

                OfficeCompatabilityMetrics details = new OfficeCompatabilityMetrics
                {
                    filename = filename,
                    filepath = path,
                    serverType = serverType
                };

                var bytes = File.ReadAllBytes(path);
                details.fileContent = Convert.ToBase64String(bytes);

                MetricsAPI.UploadOfficeMetrics(details);

                // All the work runs synchronously, so the returned task is already complete.
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                Log.Error("Failed to upload Office Compatability. " + e.Message);
                return Task.FromResult(false);
            }
        }
    }
}
