using System;
using System.Collections.Generic;
using Obvorix.Common;
using Obvorix.Data.ExamResults;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Threading;
using log4net;
using System.Net;

namespace Obvorix.Common.Web.Services
{
    /// <summary>
    /// Performs operations such as check for and download new packages, audit trail upload/download, etc.
    /// </summary>
    /// <remarks>
    /// Returns JSON strings which were deserialized. If called via Postman or other utility, 
    /// some characters might be encoded (escaped). Example, instead of “ it displays ”
    /// Desending child processes wishing to act on the response are responsable for decoding and deserializing
    /// </remarks>
    public static class UpdateServicesAPI
    {
        /// <summary>
        /// Every failed request to the local service is logged through this logger before the
        /// helper returns null, so callers see only the null.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(UpdateServicesAPI));
        private const string Route = ""; // default
        /// <summary>
        /// Set only by GetLANUpdates and read by WaitForLanUpdates. Until a LAN check has answered,
        /// it stays false and WaitForLanUpdates returns without waiting.
        /// </summary>
        private static bool isUpdateServerAvailable;

        /// <summary>
        /// Shared by GetLANUpdates and GetDownloadStatus so a LAN check and a status query never
        /// run at the same time. GetLANUpdates calls itself while holding this lock, which works
        /// because a Monitor lock can be re-entered by the thread that holds it.
        /// </summary>
        private static object _downloadStatusLock = new object(); // used for wait for download to complete
#region One Expression Methods

        /// <summary>
        /// Returns service authorization headers
        /// </summary>
        public static ServiceAuthorization Authorization { get; set; }

        /// <summary>
        /// Sets the proxy object for the request used for SPP.
        /// </summary>
        public static DSFWebProxy Proxy { get; set; }

        /// <summary>
        /// Posts to a specified path based on caller of the function object sent in adding the dervived caller as the last path segment.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static dynamic PostIt<T>(string path, T data)
        {
            try
            {
                // A null path becomes an empty segment, so the request goes to the service root
                // URL.
                var client = new Client(Common.RegistryUtilities.UpdateServiceUrl, path ?? "", Authorization, Proxy);

                // The whole object is serialized as the request body. A plain string or bool is
                // sent as a JSON string or bool literal, not as a named field.
                return client.Post(JsonConvert.SerializeObject(data));
            }
            catch (Exception e)
            {
                // Any failure, whether building the client, sending, or reading the reply, ends
                // here. The method then returns null instead of throwing, so every caller must
                // handle null.
                Log.Error("Update Services response from " + Common.RegistryUtilities.UpdateServiceUrl + ": " + e.Message, e);
                // The full request body is written only at Debug level because it can hold exam
                // data.
                Log.Debug(Common.RegistryUtilities.UpdateServiceUrl + path + "\r\nData in WebRequest that errored: " +
                                    JsonConvert.SerializeObject(data, Formatting.Indented));
            }

            return null;
        }

        /// <summary>
        /// Posts to a specified path based on caller of the function object sent in adding the dervived caller as the last path segment.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static dynamic PostIt<T>(T data)
        {
            // The path is the lowercased runtime type name. For example, a ConsoleConfig instance
            // posts to "consoleconfig".
            return PostIt(data.GetType().Name.ToLower(), data);
        }

        /// <summary>
        /// gets request and returns data
        /// Returns null if the request to the Update Service fails.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static string GetIt(string path, TimeSpan timeout = default(TimeSpan))
        {
            try
            {
                var client = new Client(Common.RegistryUtilities.UpdateServiceUrl, path ?? "", Authorization, Proxy);
                // When the caller gives no timeout, default(TimeSpan) is passed, which is zero.
                // How zero is treated is left to Client.
                return client.Get(true, timeout);
            }
            catch (Exception e)
            {
                Log.Error("Update Services response from " + Common.RegistryUtilities.UpdateServiceUrl + ": " + e.Message, e);
                Log.Debug(Common.RegistryUtilities.UpdateServiceUrl + path);
            }
            // return null if we couldn't successfully get a response from the UpdateService.
            return null;
        }

        /// <summary>
        /// Posts a list of packages to download 
        /// </summary>
        /// <param name="packagename">list of package names</param>
        /// <param name="isDiagnostics"></param>
        /// <param name="extract">if true, the files will be extracted.</param>
        /// <returns></returns>
        /// <see cref="Obvorix.Common.Web.Services.Packages.downloadPostWait"/>
        public static dynamic DownloadPackage(List<string> packagename, bool isDiagnostics = false, bool extract = true)
        {
            // Posts to the waiting endpoint, so this call blocks until the service replies.
            // Download below uses the endpoint that does not wait.
            return PostIt("Packages/downloadWait", new {packagename, isDiagnostics, extract});
        }

        /// <summary>
        /// Posts a list of packages to download without waiting for the response
        /// </summary>
        /// <param name="packagename">list of package names</param>
        /// <param name="isDiagnostics"></param>
        /// <see cref="Obvorix.Common.Web.Services.Packages.downloadPost"/>
        public static dynamic Download(List<string> packagename, bool isDiagnostics = false, bool extract = true, bool preRelease = false)
        {
            return PostIt("Packages/download", new { packagename, isDiagnostics, extract });
        }

        /// <summary>
        /// Checks for updates on all packages and downloads if newer package is available
        /// </summary>
        /// <returns></returns>
        /// <see cref="Obvorix.Common.Web.Services.Packages.GetUpdateAll"/>
        public static dynamic GetAllUpdates()
        {
            return GetIt("Packages/updateall");
        }

        /// <summary>
        /// Update specific packages
        /// </summary>
        /// <param name="packages"></param>
        /// <returns></returns>
        /// <see cref="Obvorix.Common.Web.Services.Packages.UpdateSpecificPackages"/>
        public static dynamic GetSpecificUpdates(List<string> packages)
        {
            // The list is sent as a bare JSON array of package names.
            return PostIt("Packages/updatepackagelist", packages);
        }

        /// <summary>
        /// Will return false if all updates are not completed or the LAN updates are not available.
        /// Will return true when no updates to get from LAN or all updates have been downloaded.
        /// </summary>
        /// <returns></returns>
        public static bool GetLANUpdates(int attempt = 0)
        {
            lock (_downloadStatusLock)
            {
                Log.Info("Getting updates from LAN Server");
                // The 20-second timeout keeps the caller from hanging while the service is still
                // looking for a LAN server.
                var content = GetIt("Packages/updatelan", TimeSpan.FromSeconds(20));
                if (!String.IsNullOrEmpty(content))
                {
                    // The reply must be the text true or false. Any other text makes bool.Parse
                    // throw out of this method, because no catch surrounds it here.
                    var hasCompleted = bool.Parse(content);
                    if (hasCompleted)
                        Log.Info("No additional updates from LAN server to download at this time");
                    else
                        Log.Info("ObvorixNow service is downloading updates from the LAN server.");

                    // Recorded so WaitForLanUpdates knows a LAN server answered and that waiting
                    // is worthwhile.
                    isUpdateServerAvailable = true;
                    return hasCompleted;
                }
                else if (++attempt < 3)
                {
                    // LAN updates are unable to be retrieved if the service is stopped.
                    // If the service is supposed to be running and the Get is null, we could be in one of two scenarios:
                    // 1. A LAN sync is taking place and the background thread got null because the service itself is still in the process of looking for LAN updates.  This will eventually work.
                    // 2. The service process is in a stopped or a stopping state.
                    //      In this state, the Service is unable to respond to Web Requests.
                    if (UpdateServiceHandler.IsUpdateServiceRunningOrStarting(true))
                    {
                        // The service is up but has no answer yet, so the retry happens right away
                        // with no pause.
                        return GetLANUpdates(attempt);
                    }
                    else
                    {
                        UpdateServiceHandler.ValidateService();
                        Log.Info("Unable to get LAN Update status from the ObvorixNow service on the local machine. Attempt " + attempt.ToString());
                        // The one-second pause gives the restarted service time to accept requests
                        // before the next try.
                        Thread.Sleep(1000);
                        return GetLANUpdates(attempt);
                    }
                }

                //update server not avaialible:
                Log.Info("LAN updates currently not available");
                // After three failed requests, the LAN server is marked unavailable, so
                // WaitForLanUpdates will skip waiting.
                isUpdateServerAvailable = false;
                return false;
            }
        }

        /// <summary>
        /// Receives progress as the number of packages downloaded and the number still expected.
        /// </summary>
        public delegate void UpdateLanStatus(int completedPackages, int packagesToDownload);

        //Get status of the LAN updates.
        public static void WaitForLanUpdates(UpdateLanStatus updateStatusMessage, int attempt = 1)
        {
            // Polled before the availability check, so the progress callback fires even when no
            // wait follows.
            var hasCompleted = IsDownloadCompleted(updateStatusMessage);
            // Nothing is waited on unless the most recent GetLANUpdates call got an answer from
            // the service.
            if (isUpdateServerAvailable)
            {
                if (hasCompleted)
                {
                    Log.Info("LAN Updates are complete.");
                }
                else if (!hasCompleted && attempt < 6000) // Wait for LAN updates only.  Don't wait for Internet updates.
                {
                    Log.Debug("Letting the thread sleep for .1 second before checking for updates again.");
                    Thread.Sleep(100);
                    WaitForLanUpdates(updateStatusMessage, ++attempt);
                }
                // Written once by every recursion level as it returns, so a long wait logs this
                // line many times.
                Log.Debug("Done waiting on updates from the LAN server.");
            }
        }

        // Are all the updates downloaded?
        private static bool IsDownloadCompleted(UpdateLanStatus updateStatusMessage = null)
        {
            // A null status means the service did not answer. It counts as not complete, so the
            // caller keeps polling.
            dynamic status = GetDownloadStatus();
            bool isCompleted;
            var packagesToDownloadCount = 0;
            var completedPackageCount = 0;
            //Status is null
            if (status == null)
            {
                // Pausing before checking the service state avoids hammering a service that is
                // busy or starting up.
                Thread.Sleep(1000);
                // not running
                if (!UpdateServiceHandler.IsUpdateServiceRunningOrStarting(true))
                {
                    Log.Info("Unable to get download status from the Service. The service stopped. Attempting to restart the ObvorixNow Service.");
                    // Tries to bring the stopped service back, then pauses again so the next poll
                    // has a chance to succeed.
                    UpdateServiceHandler.ValidateService();
                    Thread.Sleep(1000);
                }
                else // running - 
                {
                    Log.Info("Unable to get download status from the Service. ObvorixNow service is running but returned null.");                    
                }
                return false;
            }
            try
            {
                // These are dynamic reads on the JObject. A missing or null property makes the
                // cast throw, and the catch below treats that as not complete.
                isCompleted = (bool) status.HasCompleted;
                packagesToDownloadCount = (int) status.PackagesToDownloadCount;
                completedPackageCount = (int) status.DownloadedPackages;
                // Completion is reached by any of three rules. For example, with 5 to download and
                // 5 downloaded, the result is complete even if HasCompleted is false. With 0 to
                // download, it is also complete.
                isCompleted = isCompleted
                              || packagesToDownloadCount == 0
                              || packagesToDownloadCount == completedPackageCount;
                if (!isCompleted)
                {
                    // Progress is reported only while downloads are still running. The completed
                    // state is logged instead.
                    if (updateStatusMessage != null)
                    {
                        updateStatusMessage(completedPackageCount, packagesToDownloadCount);
                    }
                }
                else
                {
                    Log.Debug(JsonConvert.SerializeObject(status, Formatting.Indented));
                }
            }
            catch (Exception)
            {
                // A reply that cannot be read counts as not complete, so polling continues instead
                // of failing.
                isCompleted = false;
            }
            return isCompleted;
        }

        public static JObject GetDownloadStatus()
        {
            // Uses the same lock as GetLANUpdates, so a status query waits until any LAN check in
            // progress is finished.
            lock (_downloadStatusLock)
            {
                var content = GetIt("Status/currentDownload");
                if (String.IsNullOrEmpty(content))
                {
                    Log.Info("Attempt to get LAN Update status failed.");
                    return null;
                }
                else
                {
                    Log.Debug("Update Status: " + content);
                    // The reply must be a JSON object. Anything else makes JObject.Parse throw out
                    // of this method.
                    return JObject.Parse(content);
                }
            }
        }

        /// <summary>
        /// Get the status of the service
        /// </summary>
        /// <returns>object of the form: {"Running": true, "Responding": true}</returns>
        /// <see cref="Status.GetServiceStatus"/>
        public static dynamic GetServiceStatus()
        {
            return GetIt("status/service");
        }

        /// <summary>
        /// Number of package updates waiting, as JSON {"packagecount": n}; null when the service
        /// does not answer.
        /// </summary>
        public static string GetUpdatesCount()
        {
            return GetIt("Status/updateCount");
        }

        /// <summary>
        /// Retrieve the status of packages
        /// </summary>
        /// <returns></returns>
        /// <see cref="Status.getPackageStatus"/>
        public static dynamic GetPackageStatus()
        {
            return GetIt("status/packages");
        }

        /// <summary>
        /// Checks whether an update is available
        /// </summary>
        /// <returns></returns>
        /// <see cref="Status.isUpdateAvailabe"/>
        public static dynamic IsUpdateAvailable()
        {
            return GetIt("status/update");
        }

        /// <summary>
        /// Checks to see if there is an update to a specifc exam package
        /// </summary>
        /// <param name="packagename">name of package to check update status</param>
        /// <returns></returns>
        /// <see cref="Obvorix.Common.Web.Services.Packages.UpdateExamAvailable"/>
        public static dynamic IsExamUpdateAvailable(string packagename)
        {
            return PostIt("Packages/updateexamavailable", packagename);
        }

        /// <summary>
        /// Initiate upload of exam data.  This can fail if there is unuploaded data already, or has no data.
        /// </summary>
        /// <param name="examid">Name of exam or upload package to upload</param>
        /// <returns>Gets the UploadStatus object if upload was started, else error state</returns>
        /// <see cref="Obvorix.Common.Web.Services.Upload.uploadExam"/>
        public static dynamic UploadExam(string examid)
        {
            return PostIt("Upload/UploadExam", new { examid });
        }

        /// <summary>
        /// Uploads an exam result to the cloud server, should be serialized as DriverExamData
        /// Not a path to a package
        /// </summary>
        /// <param name="result">exam data as object to upload</param>
        /// <returns></returns>
        public static dynamic UploadExamResult(DriverExamResultData result)
        {
            return PostIt("Upload/UploadExamResult", result);
        }

        /// <summary>
        /// Uploads an essential entry to the LAN or Cloud server, should be serialized as DriverExamData
        /// Not a path to a package
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static dynamic UploadEssential(DriverExamResultData result)
        {
            return PostIt("Upload/UploadEssential", result);
        }

        /// <summary>
        /// Uploads supplemental or 'failed' files that might have not been uploaded earlier via 'UploadPackage'
        /// </summary>
        /// <param name="examid"></param>
        /// <returns>Gets the UploadStatus object if upload was started, else error state</returns>
        public static dynamic UploadSupplemental(string examid)
        {
            return PostIt("Upload/UploadSupplemental", new { examid }); 
        }

        /// <summary>
        /// Check the upload status of all packages
        /// </summary>
        /// <see cref="Obvorix.Common.Web.Services.Upload.uploadAll"/>
        public static dynamic UploadAllFiles()
        {
            return GetIt("Upload/UploadAll");
        }

        /// <summary>
        /// Upload client metrics to the cloud server
        /// </summary>
        /// <remarks>Format is {Center ID}_{MachineName}_{Date}.json</remarks>
        public static dynamic UploadMetrics()
        {
            return GetIt("Upload/UploadMetrics");
        }

        /// <summary>
        /// Upload Azure activity logs to cloud server
        /// </summary>
        public static dynamic UploadAzureLogs(string candExamId, string regId)
        {
            // The body is one JSON string built as candExamId, an underscore, then regId.
            return PostIt("Upload/UploadAzureLogs", candExamId + "_" + regId);
        }

        /// <summary>
        /// Upload Azure error logs to cloud server
        /// </summary>
        public static dynamic UploadErrorLogs(string filename)
        {
            return PostIt("Upload/UploadErrorLogs", filename);
        }

        /// <summary>
        /// Check the upload status
        /// </summary>
        /// <returns>Returns Upload User object</returns>
        /// <see cref="Obvorix.Common.Web.Services.Upload.uploadStatus"/>
        public static dynamic UploadStatus()
        {
            return GetIt("Upload");
        }

        /// <summary>
        /// Force Uploads of logs to server even if the packages were uploaded succesfully
        /// </summary>
        /// <param name="examid">can be 'all' to upload all packages, which then uplodas logs</param>
        /// <returns></returns>
        /// <see cref="Obvorix.Common.Web.Services.Upload.uploadLogs"/>
        public static dynamic UploadLogs(string examid)
        {
            return PostIt("Upload/UploadLogs", new { examid });
        }

        /// <summary>
        /// Upload a file
        /// </summary>
        /// <remarks>
        /// This is typically used for a telemetry file, which can then be moved
        /// eitherh LAN or internet scope as part of the 'security' package.
        /// You need to wait until the upload status is either succesful or failed before 
        /// attempting to upload another exam or file
        /// </remarks>
        /// <param name="filename">full path name of the file to upload</param>
        /// <returns></returns>
        public static dynamic UploadFile(string filename)
        {
            return PostIt("Upload/UploadFile", filename);
        }

        /// <summary>
        /// Gets the version information of a specific file
        /// </summary>
        /// <param name="packageid">File to get</param>
        /// <returns>empty if file not found or empty string if file is malformed, other standard C# file version info that includes vendor, product, copyright, etc</returns>
        /// <see cref="Obvorix.Common.Web.Services.Packages.FileVersion"/>
        public static dynamic GetFileVersion(string packageid)
        {
            return PostIt("Packages/getfileversion", packageid) ;
        }

        /// <summary>
        /// Returns a list of packages
        /// </summary>
        /// <returns></returns>
        public static dynamic GetDownloadedPackages()
        {
            return GetIt("Packages/downloaded");
        }

        /// <summary>
        /// Gets status of console restart flag
        /// </summary>
        /// <returns>Returns Json string of triggerRestart status</returns>
        public static dynamic GetCompassRestartStatus()
        {
            return GetIt("Settings/getCompassRestartStatus");
        }

        /// <summary>
        /// Sets status of console restart flag
        /// </summary>
        /// <returns>Returns Json string of triggerRestart status</returns>
        public static dynamic PostCompassRestartStatus(bool saving)
        {
            return PostIt("Settings/postCompassRestartStatus", saving);
        }

        /// <summary>
        /// returns prod path status
        /// </summary>
        /// <returns></returns>
        public static bool IsProd()
        {
            // GetIt returns null when the service cannot be reached, and deserializing null
            // throws. This method therefore throws instead of returning false in that case.
            return JsonConvert.DeserializeObject<bool>(
                GetIt("Settings/IsProd"));
        }

        /// <summary>
        /// Returns a testcenter id
        /// </summary>
        /// <remarks>Not parsing the JSON, you'll have to 
        /// convert the string using JsonConvert.DeserializeObject&lt;String&gt;("string json");</remarks>
        public static dynamic GetTestCenterID()
        {
            // The reply is still a JSON string literal, including bridator quotes.
            return GetIt("Settings/GetTestCenterID");
        }

        /// <summary>
        /// Updates our settings with command-line arguments passed into the console.exe.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static dynamic UpdateFromArgs(dynamic data)
        {
            return PostIt("Settings/ConsoleArgs", data);
        }

        /// <summary>
        /// Sets the test center configuration file
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static dynamic SetTestCenter(dynamic data)
        {
            return PostIt("Settings/SetTestCenter", data);
        }

        /// <summary>
        /// Returns the current configuration
        /// </summary>
        /// <returns></returns>
        public static dynamic GetSettings()
        {
            return GetIt("Settings");
        }

        /// <summary>
        /// Returns the CenterID as 'centerid' from the registry
        /// </summary>
        /// <returns></returns>
        public static dynamic ReadConfig()
        {
            return GetIt("Settings/ReadConfig");
        }

        /// <summary>
        /// Sets the console.config settings to settings object returned as json, not path to the json config file.
        /// </summary>
        /// <param name="cfg">JSON settings object to set</param>
        /// <returns></returns>
        public static dynamic SaveConfig(dynamic cfg)
        {
            return PostIt( "Settings/SetSettingsFromConfig", cfg);
        }
        
        #endregion


    }
}
