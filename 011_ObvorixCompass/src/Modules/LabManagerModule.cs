/*
 * Exposes two routes under /Console/LabManager. POST ExamComplete reads the request body as JSON
 * into an ExamCompleteNotificationModel and reposts it, under a policy from PollyWrapper, to the
 * lab manager's ExamComplete endpoint. GET LabManagerUrl returns an object whose response field
 * carries the LabManagerURL environment variable only in the cloud with no automation running.
 */
using System;
using System.Net;
using Common;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.IO;
using Newtonsoft.Json;
using RestSharp;

namespace Obvorix.Compass.Modules
{
    public class LabManagerModule : NancyModule
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LabManagerModule));
        private const string ExamCompletePath = "/api/VmAgent/ExamComplete";

        public LabManagerModule() : base("/Console/LabManager")
        {
            Post["ExamComplete"] = ExamComplete;
            Get["LabManagerUrl"] = GetOndemandLabManagerUrl;
        }

        /// <summary>
        /// Outcomes are only logged: any exception, such as bad JSON or a failed post, is caught,
        /// and the caller always gets an empty string.
        /// </summary>
        private object ExamComplete(dynamic arg)
        {
            try
            {
                Log.Info("ExamComplete Console API started");

                ExamCompleteNotificationModel model;
                string body;
                using (var reader = RequestStream.FromStream(Request.Body))
                {
                    body = reader.AsString();
                    model = JsonConvert.DeserializeObject<ExamCompleteNotificationModel>(body);
                }
                
                var response = PollyWrapper.BuildPolicy<ExamCompleteNotificationModel>(Log).Execute(() => 
                    new RestInterface().Post<ExamCompleteNotificationModel>(GetLabManagerUrl(), ExamCompletePath, model));

                // A non-OK status after the policy gives up is logged as a warning and not raised.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    Log.Warn("Failed to notify exam complete to LabManager");

                Log.Info("ExamComplete Console API completed");
            }
            catch (Exception exception)
            {
                Log.Warn("Failed to notify exam complete to LabManager", exception);
            }

            return "";
        }

        /// <summary>
        /// Reads InternalLabManagerUrl on every call, falling back to a fixed default when the
        /// variable is unset.
        /// </summary>
        private static string GetLabManagerUrl()
        {
            return Environment.GetEnvironmentVariable("InternalLabManagerUrl") ?? "https://sblabmanager.example";
        }

        private object GetOndemandLabManagerUrl(dynamic arg)
        {
            // Outside the cloud, or while automation runs, response is an empty string; an unset
            // variable gives null.
            return new {
                response = EnvironmentUtilities.IsCompassCloud() && !Startup.IsAutomationRunning ? 
                    Environment.GetEnvironmentVariable("LabManagerURL") :
                    ""
            };
        }
    }

    public class ExamCompleteNotificationModel
    {
        public string MachineName { get; set; }
        public string DriverName { get; set; }
    }
}
