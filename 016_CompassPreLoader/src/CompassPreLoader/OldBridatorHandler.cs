/*
 * Runs a whole exam through the older driver path inside the constructor. It fetches the exam
 * registration JSON from the console, deserializes it, loads the exam engine driver, and runs the
 * exam through TELBEZOExamManager. It then posts the result value back to the console. Results are
 * posted whether the run succeeded or failed; a failure is logged first.
 */
using System;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.ExamResults;
using Obvorix.Data.Exams;
using Obvorix.Drivers;
using log4net;
using Newtonsoft.Json;
using RestSharp;


namespace CompassPreLoader
{
    /// <summary>
    /// The purpose of this file is to house the old bridator scores functionality
    /// Exams without a native test must handle their own workflow through the old BRIDATOR driver
    /// </summary>
    internal class OldBridatorHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Program));
        private readonly CompassRegistration _examRegistration;


        internal OldBridatorHandler()
        {
            var bridatorRegistrationJSON = GetBridatorRegistrationJSON();
            _examRegistration = JsonConvert.DeserializeObject<CompassRegistration>(bridatorRegistrationJSON);
            LaunchOldBridator(_examRegistration);
        }
        /// <summary>
        /// Get's the Compass Registration for the current test from the console
        /// </summary>
        private string GetBridatorRegistrationJSON()
        {
            var client = new RestClient(RegistryUtilities.ConsoleUrl);
            var request = new RestRequest("Console/UI/OldBridatorRegistration", Method.GET);

            var response = client.Execute(request);

            // The body is returned whatever the HTTP status, so an error body goes straight into
            // deserialization in the constructor.
            return response.Content;
        }

        /// <summary>
        /// Lauches the old BRIDATOR based exam with the proper version to use
        /// </summary>
        private void LaunchOldBridator(CompassRegistration examRegistration)
        {
            OperationResult result;
            // Only the first ExamVersion entry is used; an empty list throws here.
            var examVersion = examRegistration.ExamVersion[0];
            // Registers the engine assembly named by the version's file path and name with the
            // DriverManager singleton and gets back the wrapper used to run the exam.
            var driverWrapper = DriverManager.Instance.AddDriver(examVersion.ExamEngineFilePath, examVersion.ExamEngineFileName);

            Log.Info($"There are {DriverManager.Instance.Drivers.Count} drivers available");

            // The last ExecuteExam argument is true only when ExamLevelID equals 5.
            if (examRegistration.ExamVersion[0].ExamLevelID == 5)
                result = TELBEZOExamManager.Instance.ExecuteExam(examRegistration, driverWrapper, true);
            else
                result = TELBEZOExamManager.Instance.ExecuteExam(examRegistration, driverWrapper, false);
            if (OperationResult.IsResultNullOrFailed(result))
            {
                // The failure text comes from ExamResultErrorData when the value is
                // CandidateResults, otherwise from the value itself.
                Log.Info(result.ResultValue is CandidateResults cr
                                     ? "Error in OnLaunchExam: " + cr.ExamResultErrorData
                                     : $"Error in OnLaunchExam: {result.ResultValue}");

                // Failed results are still posted, so the console receives the outcome either way.
                SendExamResults(result);
                return;
            }

            SendExamResults(result);

        }

        private void SendExamResults(OperationResult results)
        {
            var client = new RestClient(RegistryUtilities.ConsoleUrl);
            var request = new RestRequest("Console/UI/SetOldBridatorResults", Method.POST);
            // The body is the result value serialized as JSON.
            request.AddJsonBody(results.ResultValue);

            var response = client.Execute(request);
            // A transport failure or any status of 400 or above is only logged; nothing is retried
            // or thrown.
            if (response.ResponseStatus != ResponseStatus.Completed || (int)response.StatusCode >= 400)
                Log.Error($"Failed to send exam results to the console: {response.StatusCode} {response.ErrorMessage} {response.Content}");
        }
    }
}
