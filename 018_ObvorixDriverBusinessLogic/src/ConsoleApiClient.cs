using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Obvorix.Driver.Common;
using Obvorix.Driver.Data.Api;
using log4net;
using Newtonsoft.Json;

namespace Obvorix.Driver.BusinessLogic
{
    /// <summary>
    /// The Driver between the Driver Api GUI and Driver Api Exam
    /// The purpose of this client is to issue a "post" to the console
    /// then iterate through the "gets" from the console until there is nothing left/error.
    /// </summary>
    public class ConsoleApiClient
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConsoleApiClient));
        private readonly string _consoleCallback;
        private readonly ExamDriver _driver = new ExamDriver();
        /// <summary>
        /// Directory of this assembly; App_Data and the exe version are both resolved from here.
        /// </summary>
        private readonly string _rootPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConsoleApiClient)).Location);
        private DriverFunction _nextDriverFunction;

        public ConsoleApiClient(string consoleUri)
        {
            bool closedWebException = false;
            try
            {
                Log.Info("DnR version: " + FileVersionInfo.GetVersionInfo(Path.Combine(_rootPath, "Obvorix.Driver.BusinessLogic.exe")).ProductVersion);
                // The callback is the console base plus
                // "v1/Driver/Obvorix.Driver.BusinessLogic.exe", adding a slash only when the base
                // lacks one, so "X" and "X/" both become
                // "X/v1/Driver/Obvorix.Driver.BusinessLogic.exe".
                _consoleCallback = string.Format("{0}{1}v1/Driver/{2}", consoleUri, consoleUri.EndsWith("/") ? "" : "/", "Obvorix.Driver.BusinessLogic.exe");
                // The whole command loop runs inside the constructor, so construction returns only
                // after a Close command or an exception.
                closedWebException = IterateConsoleCommands();
            }
            catch (Exception e)
            {
                Log.Error("Exception occured! ConsoleApiClient Constructor", e);
                try
                {
                    if (!closedWebException)
                    {
                        Log.Error("Exception occured! ConsoleApiClient Constructor", e);

                        Utilities.Console.WriteLine(string.Format("Exception occured! DriverApiClient Constructor\r\n{0}", e.Message));
                    }
                }
                catch (Exception)
                {
                    Utilities.Console.WriteLine(string.Format("Exception occured! DriverApiClient Constructor\r\n{0}", e.Message));
                }
            }
        }

        /// <summary>
        /// Loop until the next command is "close"
        /// </summary>
        private bool IterateConsoleCommands()
        {
            // The first post goes to "init" and reports any logs left from earlier runs, so the
            // console can ask for them before new work starts.
            WebRequest request = CreateRequest("init");

            var logs = GetLogs();
            if (logs == null || !logs.Any())
            {
                SetPostData(
                    request,
                    new DriverRequest()
                    {
                        ResultObj = null,
                        CompletedSuccessfully = true
                    });
            }
            else
            {
                SetPostData(
                    request,
                    new DriverRequest()
                    {
                        ResultObj = new { driverState = logs },
                        CompletedSuccessfully = true
                    });
            }

            // Each reply from the console carries the next command in bridator header and that
            // command's input in bridator body, so the loop posts a reply and reads the next command in
            // one call.
            dynamic driverData = GetConsoleRequest(request);
            while (true)
            {
                switch (_nextDriverFunction)
                {
                    case DriverFunction.HealthCheck:        request = HealthCheck();                 break;
                    case DriverFunction.AreExamsAvailable:  request = AreExamsAvailable(driverData); break;
                    case DriverFunction.StartExam:          request = StartExam(driverData);         break;
                    case DriverFunction.GetDriverLog:       request = GetDriverLog(driverData);      break;
                    case DriverFunction.GetActivityLog:     request = GetActivityLog(driverData);    break;
                    case DriverFunction.GetResults:         request = GetResults(driverData);        break;
                    case DriverFunction.CleanupExam:        request = CleanupExam(driverData);       break;
                    case DriverFunction.CleanupLog:         request = CleanupLog(driverData);        break;
                    case DriverFunction.GetResultBinFile:   request = GetResultsBinFile(driverData); break; 
                    case DriverFunction.Continue:           request = Continue();                    break;
                    case DriverFunction.Close:
                        try
                        {
                            Utilities.Console.WriteLine("Driver was told to close.");

                            // The current log is kept only when the exam was both started by the
                            // launcher and run in QA mode; in every other case, including no exam
                            // started, it is deleted.
                            if (ExamProcessor.StartExamData?.IsLauncherStart != true ||
                              ExamProcessor.StartExamData?.QAMode != true)
                            {
                                Logger.DeleteCurrentLog();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        return true;
                }
                // The request was built and bridator body already written by the handler above, so only
                // the response is still to be read here.
                driverData = GetConsoleRequest(request);
            }
        }

        /// <summary>
        /// Gets of all of the logs that are in the Data folder.
        /// </summary>
        private Dictionary<string, DriverState> GetLogs()
        {
            var output = new Dictionary<string, DriverState>();

            // App_Data folder
            var dataRoot = Path.Combine(_rootPath, "App_Data");
            if (Directory.Exists(dataRoot))
            {
                var savedLogs = Directory.GetFiles(dataRoot).ToList();
                // Removes the entry only when the string equals an entry of the full-path list
                // exactly.
                savedLogs.Remove(Utilities.DefaultLogFileName);
                // Dictionary.Add throws on a duplicate key. Top-level files and per-exam folder
                // logs have different paths, so they do not collide here.
                savedLogs.ForEach(log => output.Add(log, DriverState.Saved));

                // CandidateExamID folders
                foreach (var examFolder in Directory.GetDirectories(dataRoot))
                {
                    var examID = new DirectoryInfo(examFolder).Name;
                    // A per-exam log is expected at App_Data/<folder>/<folder>.log, e.g.
                    // App_Data/42/42.log.
                    var savedExamLog = Path.Combine(examFolder, string.Format("{0}.log", examID));

                    if (File.Exists(savedExamLog))
                    {
                        output.Add(savedExamLog, DriverState.CurrentFolder);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Acknowledges a log cleanup request.
        /// </summary>
        private WebRequest CleanupLog(object input)
        {
            WebRequest request = CreateRequest("");
            var consoleRequest = new DriverRequest();

            try
            {
                // This only acknowledges the request; no log is touched.
                consoleRequest.ResultObj = new { status = "Ok" };
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered while cleaning up a log:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }

            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Asks the console for its next command, with no result to report.
        /// </summary>
        private WebRequest Continue()
        {
            WebRequest request = CreateRequest("");
            SetPostData(request, new DriverRequest { CompletedSuccessfully = true });
            return request;
        }

        /// <summary>
        /// Health check for driver/binary.
        /// </summary>
        private WebRequest HealthCheck()
        {
            WebRequest request = CreateRequest("HealthCheck");

            var consoleRequest = new DriverRequest();
            try
            {
                var healthCheckResponse = _driver.HealthCheck();
                consoleRequest.ResultObj = new { status = healthCheckResponse ? "Ok" : "Failed Health Check", IsRunnable = healthCheckResponse};
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered while checking health:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }

            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Computes which exams are available to run and which ones are not
        /// </summary>
        private WebRequest AreExamsAvailable(dynamic input)
        {
            WebRequest request = CreateRequest("ExamsAvailable");

            var consoleRequest = new DriverRequest();
            try
            {
                Log.Debug(string.Format("AreExamsAvailable input from Console: \r\n {0}", JsonConvert.SerializeObject(input)));
                List<string> exams = input.Exams.ToObject<List<string>>();
                // Each exam path maps to bridator availability. A duplicate path in the input makes
                // ToDictionary throw, and the reply then reports failure.
                consoleRequest.ResultObj = exams.ToDictionary(examPath => examPath, ExamDriver.IsExamAvailable);
                consoleRequest.CompletedSuccessfully = true;
                Log.Debug(string.Format("AreExamsAvailable output: \r\n {0}", JsonConvert.SerializeObject(consoleRequest)));
            }
            catch (Exception e)
            {

                Log.Error(string.Format("Exception encountered in getting available exams:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }
           
            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Starts the CandidateExamID which is provided in the json.
        /// </summary>
        private WebRequest StartExam(dynamic input)
        {
            Log.Info("Getting ready to start the exam");
            // Starting an exam replies to the Results endpoint because the reply carries the
            // finished exam's result.
            WebRequest request = CreateRequest("CurrentExam/Results");

            var consoleRequest = new DriverRequest();
            try
            {

                _driver.StartExamData = input.ToObject<ExamStartData>();

                Log.Info(string.Format("Parsed Start Exam Data. Starting exam {0}", _driver.StartExamData.ExamID));

                // A CandidateExamID below 1 is rejected and reported as a failed reply.
                if (_driver.StartExamData == null || _driver.StartExamData.CandidateExamID < 1)
                {
                    Log.Info("ExamStartData and Client properties can not be null");
                    throw new ArgumentException("ExamStartData and Client properties can not be null");
                }

                Log.Info("Translated startexamdata to new startexamdata");

                // StartExam runs before the result is read, so the result below belongs to this
                // exam.
                _driver.StartExam(_driver.StartExamData);
                // The result is looked up through ExamProcessor.StartExamData, not through
                // _driver.StartExamData.
                consoleRequest.ResultObj = _driver.GetResult(ExamProcessor.StartExamData.CandidateExamID);
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception while trying to run an exam or get results:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }

            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Gets the driver log.
        /// </summary>
        private WebRequest GetDriverLog(dynamic input)
        {
            WebRequest request = CreateRequest("DriverLog");


            // Success is set up front because building the anonymous object is the only step that
            // can fail.
            var consoleRequest = new DriverRequest
                                 {
                                     CompletedSuccessfully = true
                                 };

            try
            {
                consoleRequest.ResultObj = new
                                           {
                                               checksum = input,
                                               driverLog = Logger.GetLog(input.ToString())
                                           };
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered in getting driver log:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }

            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Gets the activity log.
        /// </summary>
        private WebRequest GetActivityLog(object input)
        {
            WebRequest request = CreateRequest("CurrentExam/ActivityLog");

            var consoleRequest = new DriverRequest();
            try
            {
                var encryptedData = File.ReadAllText(Directories.CandidateExamFileName);
                // The IV comes from the current exam's start data, so an exam must have been
                // started in this process before this can decrypt.
                var iv = ExamProcessor.StartExamData.IV;

                var decryptedData = encryptedData.DecryptFile(iv);

                consoleRequest.ResultObj = decryptedData;
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered in getting activity log:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }
            SetPostData(request, consoleRequest);

            return request;
        }

        /// <summary>
        /// Answers the request for the results bin file with an empty string.
        /// </summary>
        private WebRequest GetResultsBinFile(object input)
        {
            WebRequest request = CreateRequest("CurrentExam/ResultBinFile");

            var consoleRequest = new DriverRequest();
            try
           {
                // The reply is always an empty string marked as successful.
                var Bindata = string.Empty;

                consoleRequest.ResultObj = Bindata;
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }
            SetPostData(request, consoleRequest);

            return request;
          

        }

        /// <summary>
        /// Gets the results
        /// </summary>
        private WebRequest GetResults(dynamic input)
        {
            WebRequest request = CreateRequest("CurrentExam/Results");

            var consoleRequest = new DriverRequest();
            try
            {
                // The input may be an object with a CandidateExamID field or a bare number; which
                // one it is gets decided by searching bridator JSON text for the field name.
                var candidateExamId = input.ToString().Contains("CandidateExamID") 
                                          ? (int)input.CandidateExamID
                                          : (int)input;

                consoleRequest.ResultObj = _driver.GetResult(candidateExamId);
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered while retreiving Results:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }
            
            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Cleanup the exam. This is typically done after the Results have been communicated to console
        /// and the driver is to shutdown in which the files need to be moved around correctly.
        /// </summary>
        private WebRequest CleanupExam(dynamic input)
        {
            WebRequest request = CreateRequest("CurrentExam/CleanUp");

            var consoleRequest = new DriverRequest();
            try
            {
                var candidateExamId = input.ToString().Contains("CandidateExamID") 
                                          ? (int)input.CandidateExamID
                                          : (int)input;

                // The success flags below are fixed values sent whenever CleanupExam returns
                // without throwing.
                _driver.CleanupExam(candidateExamId);
                consoleRequest.ResultObj = new
                                           {
                                               candidateInfoSent = true,
                                               examInProgressDeleted = true
                                           };
                consoleRequest.CompletedSuccessfully = true;
            }
            catch (Exception e)
            {
                Log.Info(string.Format("Exception encountered in CleanupExam:\r\n{0}", e));

                consoleRequest.ErrorObj = e;
                consoleRequest.CompletedSuccessfully = false;
            }

            SetPostData(request, consoleRequest);
            return request;
        }

        /// <summary>
        /// Creates a webrequest with the specified path to the current consoleCallback variable. 
        /// </summary>
        private WebRequest CreateRequest(string pathEndpoint)
        {
            // Joins the callback and the endpoint with a single slash, e.g. "HealthCheck" gives
            // "<callback>/HealthCheck"; an empty endpoint gives "<callback>/".
            return WebRequest.Create(string.Format("{0}{1}{2}", _consoleCallback, pathEndpoint.StartsWith("/") ? "" : "/", pathEndpoint));
        }

        /// <summary>
        /// Sets the post data to be a string that is serialized version of the postData.
        /// </summary>
        private void SetPostData(WebRequest request, DriverRequest postData)
        {
            request.Method = "POST";

            // Ignoring reference loops lets ErrorObj hold an exception whose object graph refers
            // back to itself, instead of the serializer throwing while building the reply.
            string serializedData = JsonConvert.SerializeObject(
                postData,
                Newtonsoft.Json.Formatting.Indented,
                new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });

            // The body is written before GetResponse is called by GetConsoleRequest, and after
            // Method is set, because the method cannot change once the stream is open.
            Stream requestStream = request.GetRequestStream();

            byte[] post = Encoding.UTF8.GetBytes(serializedData);
            requestStream.Write(post, 0, post.Length);
            requestStream.Close();
        }

        /// <summary>
        /// Gets the console request. This will successfully parse the response header and request body for a driverfunction
        /// that it is going to try to set the _nextDriverFunction variable to.
        ///
        /// if the _nextDriverFunction is unknown or unable to be parsed then it will default to close the driver in which will close
        /// both the binary and the console.
        /// </summary>
        private dynamic GetConsoleRequest(WebRequest request)
        {
            bool closedWebException = false;
            try
            {
                var response = (HttpWebResponse) request.GetResponse();
                // The header name is matched case-insensitively against DriverFunction. A missing
                // or unknown value turns into Close, and the body is not read, so the loop ends on
                // the next pass.
                if (!Enum.TryParse(response.GetResponseHeader("NextDriverFunction"), true, out _nextDriverFunction))
                {
                    _nextDriverFunction = DriverFunction.Close;
                    return null;
                }

                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    // The body is parsed as a dynamic JSON value and becomes the input of the next
                    // handler, which reads it according to the function named in the header.
                    return JsonConvert.DeserializeObject<dynamic>(streamReader.ReadToEnd());
                }
            }
            catch (WebException wex)
            {
                Log.Info(string.Format("Web exception encountered in sending request to Console:  (closing){0}",wex));

                //Log the response from console
                string result = wex.Response == null
                                    ? null
                                    : new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();

                Log.Info(string.Format("Web exception Details:\r\n{0}", result));

                // The rethrow leaves the loop and reaches the constructor's handler, so any web
                // failure ends the driver.
                _nextDriverFunction = DriverFunction.Close;
                closedWebException = true;
                throw;
            }
            catch (Exception e)
            {
                if (!closedWebException)
                {
                    Log.Info(string.Format("Exception encountered in either sending a request or reading a response (closing):\r\n{0}", e));

                    _nextDriverFunction = DriverFunction.Close;
                }
                throw;
            }
        }
    }
}
