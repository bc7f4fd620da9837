using System;
using System.Linq;
using Obvorix.Common.Web;
using Obvorix.Common;
using log4net;
using Common.Logging;
using System.Net.Http;
using System.Net;

namespace Common.Web.Services
{
    public static class AzureAPI
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AzureAPI));

        /// <summary>
        /// Holds a placeholder that is swapped for the machine name on first use.
        /// </summary>
        static string Route = "/api/VmTestCenterInfo?machineName=?";

        public static string Server { get; set; }

        public static ServiceAuthorization Authorization { get; set; }

        public static DSFWebProxy Proxy { get; set; }

        private static TestCenterData GetTestCenterData(string path = "", string machinename = "")
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    // The machine name fills a copy of Route, so every call sends its own name.
                    Client client = new Client(Server, Route.Replace("machineName=?", $"machineName={machinename}"), Authorization, Proxy);
                    var data = client.Get(true);
                    return (TestCenterData)JSONMethods.DeserializeObject(typeof(TestCenterData), data);
                }
                else
                { 
                    // In this branch the path is added to Route as it stands, placeholder included.
                    Client client = new Client(Server, Route + path, Authorization, Proxy);
                    var data = client.Get(true);
                    return (TestCenterData)JSONMethods.DeserializeObject(typeof(TestCenterData), data);
                }
            }
            catch (Exception e)
            {
                // Failures return null, so callers must tell "no data" apart from a test center.
                Log.Error($"Azure API response from {Server}{Route}{path}: {e.Message}", e);
                Log.Debug(Server + Route + path);
                return null;
            }
        }

        public static TestCenterData GetCenterAndExamData(string name)
        {
            return GetTestCenterData("", name);
        }

        /// <summary>
        /// Sends a request to LabManager to get CompassCloud data for the CompassCloud exam.
        /// </summary>
        /// <param name="machineName">Name of the LM VM that we're checking the exam for.</param>
        public static CompassCloudExamData GetCompassCloudExamData(string machineName)
        {
            try
            {
                Log.Info($"Retrieving Compass Cloud exam data from LabManager for machine name: {machineName}");

                // machineName is not URL-encoded, so characters such as '&' or spaces change the
                // query.
                Client client = new Client(Server, "/api/CompassCloud/CheckIsCompassCloudExam?machineName=" + machineName, Authorization, Proxy);
                var data = client.Get(true);
                
                return (CompassCloudExamData)JSONMethods.DeserializeObject(typeof(CompassCloudExamData), data);
            }
            catch (Exception e)
            {
                Log.Error($"LabManager API failure to GetCompassCloudExamData: {e.Message}", e);
                return null;
            }
        }
        public static void PostCompassCloudExamComplete(string machineName, string resultUrl, string useExamHubInd = null)
        {
            try
            {
                Log.Info($"Sending exam complete to LabManager for machine name: {machineName}");

                Client client = new Client(Server, "/api/CompassCloud/MarkCompassCloudExamComplete", Authorization, Proxy);
                // Any response body is ignored; only thrown errors are logged.
                client.Post(JSONMethods.SerializeObject(new CompassCloudExamCompleteData()
                {
                    MachineName = machineName,
                    UseExamHubInd = useExamHubInd,
                    ResultUrl = resultUrl
                })); //NOTE: we don't care about the result we get back
            }
            catch (Exception e)
            {
                Log.Error($"LabManager API failure to PostCompassCloudExamComplete: {e.Message}", e);
                /*
                 * ignore because we've already shut down at this point and 
                 * we don't care if this fails because we've ended the exam and
                 * we can contact everyone to let them know that this failed if need be
                 */
            }
        }

        /// <summary>
        /// POST request to LabManager to add state of CompassClound for a given VM Name.
        /// </summary>
        public static void AddCompassStateLogOnVm(string machineName, CompassState compassState, string errorDetails = null)
        {
            try
            {
                // This route has no leading slash, unlike the others here; how it joins with
                // Server depends on Client.
                Client client = new Client(Server, "api/VmAgent/CompassState/LogCompassStateOnVm", Authorization,Proxy);
                client.Post(JSONMethods.SerializeObject(new
                {
                    MachineName = machineName,
                    CompassState = (int)compassState,
                    ErrorDetails= errorDetails
                }));

            }
            catch (Exception e)
            {
                Log.Error($"LabManager API failure to AddCompassStateLogOnVm: {e.Message}", e);
            }
        }
    }
}
