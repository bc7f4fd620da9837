/*
 * Sends metrics data to a remote server under a fixed route and reads results back from it. Posts
 * go through RestSharp with a JSON body and use only Server, while reads go through Client with
 * Server, Authorization and Proxy, so these static values must be set before any call. Both paths
 * log a failure and return null instead of throwing.
 */
using Obvorix.Common;
using Obvorix.Data;
using Ionic.Zip;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Obvorix.Common.Web.Services
{
    public static class MetricsAPI
    {
        const string Route = "/metrics/api/";

        public static ServiceAuthorization Authorization { get; set; }
        public static string Server { get; set; }
        public static DSFWebProxy Proxy { get; set; }

        static readonly ILog Log = LogManager.GetLogger(typeof(ConsoleAPI));

        public static dynamic PostIt<T>(string path, T data)
        {
            try
            {
                var client = new RestClient(Server);

                var request = new RestRequest(Route + path, Method.POST);
                // Leaves the request with only the header and the JSON body added next.
                request.Parameters.Clear();

                request.AddHeader("Content-Type", "application/json");
                // The payload is serialized as the raw body; for path "config" the target is
                // Server + "/metrics/api/config".
                request.AddParameter("application/json", JsonConvert.SerializeObject(data), ParameterType.RequestBody);

                // The reply body is parsed into a dynamic object without checking the HTTP status.
                return JSONMethods.DeserializeObject(client.Execute(request).Content);
            }
            catch (Exception exc)
            {
                Log.Error("Metrics API response from " + Server + Route + path + ": " + exc.Message, exc);
                // The indented payload is logged only at debug level so a failed post can be
                // reproduced.
                Log.Debug(Server + Route + path + "\r\nData in WebRequest that errored: " + JsonConvert.SerializeObject(data, Formatting.Indented));
                return null;
            }

        }

        public static APIResult GetIt(string path)
        {
            try
            {
                var client = new Client(Server, Route + path, Authorization, Proxy);

                var result = client.Get(true);

                // Unlike PostIt, the reply is parsed into the typed APIResult.
                return (APIResult)JSONMethods.DeserializeObject(typeof(APIResult), result);
            }
            catch (Exception exc)
            {
                Log.Error("Metrics API response from " + Server + Route + path + ": " + exc.Message, exc);
                Log.Debug(Server + Route + path);
                return null;
            }
        }

        /// <summary>
        /// Each upload helper only picks the endpoint segment, such as "packagehistory" for
        /// download data, and returns PostIt's result, which is null on failure.
        /// </summary>
        public static dynamic UplaodConsoleConfig(dynamic consoleCfg)
        {
            return PostIt("config", consoleCfg);
        }
        public static dynamic UplaodDownloadData(dynamic downloadData)
        {
            return PostIt("packagehistory", downloadData);
        }
        public static dynamic UploadData(dynamic uploadData)
        {
            return PostIt("uploadhistory", uploadData);
        }
        public static dynamic UploadClientMetrics(dynamic metrics)
        {
            return PostIt("clientdata", metrics);
        }

        public static dynamic UploadOfficeMetrics(dynamic metrics)
        {
            return PostIt("officeMetrics", metrics);
        }
    }
}
