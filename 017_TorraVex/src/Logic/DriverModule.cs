using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using log4net;
using Nancy;
using Nancy.Responses;
using Nancy.Responses.Negotiation;
using log4net.Config;
using Nancy.Json;
using TorraVex.DataModel;
using Obvorix.Common;
using System.Runtime.InteropServices;
using Obvorix.Common.Logging;

namespace TorraVex.Logic
{
    /// <summary>
    /// Nancy module exposing the endpoints the driver calls back into
    /// </summary>
    public class DriverModule : NancyModule
    {
        private dynamic _requestObj;

        private static readonly ILog Log = LogManager.GetLogger(typeof(DriverModule));

        public static HostDriver Driver {
            get {
                if (StaticsContainer.DriverModule == null)
                {
                    Log.Error("Driver Module is null");
                }
                return StaticsContainer.DriverModule;
            }
        } 

        private static Common.FileTrack Tracker { get; set; }

        private dynamic RequestObject
        {
            get
            {
                // If _requestObj has been populated once before, or there is no request context, return it
                if (_requestObj != null || Context == null)
                {
                    return _requestObj;
                }

                // Convert the content found inside of the request's main body (Request.Body) into an object
                byte[] requestBuffer = new byte[Request.Body.Length];
                Request.Body.Read(requestBuffer, 0, requestBuffer.Length);
                _requestObj = JsonConvert.DeserializeObject<object>(System.Text.Encoding.UTF8.GetString(requestBuffer));

                if (_requestObj == null)
                {
                    throw new ArgumentNullException($"PostData needs to be a json-formatted ConsoleRequest object and cannot be null");
                }

                return _requestObj;

            }
        }

        /// <summary>
        /// Defines the callable endpoints on the driver for 
        /// incoming requests
        /// </summary>
        public DriverModule()
            : base("/v1/Driver/{DriverName}")
        {
            Post["/CurrentExam/CleanUp"] = CleanUpUpdate;
            Post["/CurrentExam/ActivityLog"] = ActivityLogUpload;
            Post["/CurrentExam/Results"] = ExamResultsUpdate;
            Post["/CurrentExam/ResultBinFile"] = ResultsBinUpload;
            Post["/HealthCheck"] = HealthUpdate;
            Post["/DriverLog"] = GetDriverLogUpdate;

            Post["/Init"] = DefaultEndpoint;
            Post[""] = DefaultEndpoint;
            Get["/Ping"] = _ => CreateResponse(DriverFunction.Continue);
        }

        // Checks that the route parameters are present and returns the current driver
        private HostDriver GetDriver(object parameters)
        {
            
            if ((parameters == null))
            {
                // Most of the time, if the parameters come back null, then there is nothing we can do
                throw new ArgumentNullException("DriverName cannot be null");
            }

            return Driver;
        }

        /// <summary>
        /// Initializes the file tracking for the current exam and tells the driver
        /// which command to run next
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object DefaultEndpoint(dynamic parameters)
        {
            Log.Info("Default Endpoint called by WTDDriver");

            // throws an exception if it couldn't set the Driver for some reason
            this.GetDriver(parameters);

            if (Driver.StartExamData != null)
            {
                string CandidateID = Driver.StartExamData.CandidateID;
                string ExamID = Driver.StartExamData.CandidateExamID.ToString();
                string DriverPath = Driver.DriverPath;

                Tracker = Common.FileTrack.Init(JsonConverters.ConvertToObvorixExamData(Driver.StartExamData),
                                                                                    DriverPath,
                                                                                    CandidateID,
                                                                                    ExamID, Log);
            }

            var requestSuccess = CheckRequestIsSuccess();
            if (requestSuccess != null)
            {
                return requestSuccess;
            }

            return CreateResponse(Driver.NextCommand);
        }

        /// <summary>
        /// Builds the response for the given next function and resets the driver's next command,
        /// except for a ping's Continue
        /// </summary>
        /// <param name="nextFunction"></param>
        /// <returns></returns>
        private JsonResponse CreateResponse(DriverFunction nextFunction = DriverFunction.Close)
        {
            Log.Info($"Next Function: {nextFunction}");
            JsonResponse postResponse = null;

            switch (nextFunction)
            {
                case DriverFunction.CleanupExam:
                    // Only answer with CleanupExam when the driver is ready for it
                    postResponse = Driver.IsReadyForCleanup ? CreateResponse(Driver.StartExamData.CandidateExamID, nextFunction) : (JsonResponse)null;
                    break;

                case DriverFunction.GetDriverLog:
                case DriverFunction.GetResults:
                case DriverFunction.GetActivityLog:
                case DriverFunction.GetResultBinFile:
                    postResponse = CreateResponse(Driver.StartExamData.CandidateExamID, nextFunction);
                    break;

                case DriverFunction.Continue:
                    // A ping leaves the pending command for the driver's next call
                    return CreateResponse(null, nextFunction);

                case DriverFunction.CleanupLog:
                case DriverFunction.Close:
                default:
                    break;
            }
            // Reset the next command to Close
            Driver.NextCommand = DriverFunction.Close;
            return postResponse ?? CreateResponse(null, DriverFunction.Close); // If null, then default to a Close response

        }

        /// <summary>
        /// Serializes the input and adds the next driver function as a header
        /// </summary>
        /// <param name="input"></param>
        /// <param name="overrideNextFunction"></param>
        /// <returns></returns>
        private JsonResponse CreateResponse(object input, DriverFunction? overrideNextFunction = null)
        {
            DriverFunction thisFunction = overrideNextFunction ?? Driver.NextCommand;
            JsonResponse Response = new JsonResponse(input, new DefaultJsonSerializer { RetainCasing = true });

            // Add header
            Response.Headers.Add("NextDriverFunction", thisFunction.ToString());

            return Response;
        }

        /// <summary>
        /// Health checking function for run and exit model 
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object HealthUpdate(dynamic parameters)
        {
            Log.Info("HealthEndpoint called by WTDDriver");
            dynamic _requestObj = RequestObject;

            // Request will fail if bridator null
            if (_requestObj != null)
            {
                Driver.IsHealthCheckCompleted = true;
                Driver.IsRunnable = _requestObj.ResultObj.IsRunnable;

                if (_requestObj.ErrorObj != null)
                {
                    Driver.DriverErrors = GetErrors(_requestObj);
                }
            }
            return CreateResponse(DriverFunction.Close);
        }

        /// <summary>
        /// Helper method that serializes the exam start data to a json string for logging
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string PrintExamStartData(ExamStartData data)
        {
            string examData = JsonConvert.SerializeObject(data, formatting: Formatting.None);
            return examData;
        }

        /// <summary>
        /// Stores the exam results sent by the driver
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object ExamResultsUpdate(dynamic parameters)
        {
            Log.Info("ExamResults endpoint called by WTDDriver");
            dynamic _requestObj = RequestObject;
            var postResponse = (JsonResponse)null;

            if (_requestObj.ResultObj != null)
            {
                Driver.ResultData = _requestObj.ResultObj;
                Driver.IsReadyForCleanup = (bool)_requestObj.CompletedSuccessfully;
            }
            else
            {
                if (_requestObj.ErrorObj != null)
                {
                    Log.Error($"BRIDATOR Driver did not calculate the results {_requestObj.ErrorObj.ToString()}");
                    Log.Debug("Driver start exam data is: " + PrintExamStartData(Driver.StartExamData));
                }
            }
            postResponse = CreateResponse(DriverFunction.GetActivityLog);

            return postResponse;
        }

        /// <summary>
        /// Converts the error object of the given input into a list of exceptions
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private List<Exception> GetErrors(dynamic input)
        {
            List<Exception> obj = new List<Exception>();
            try
            {
                obj = input.ErrorObj.ToObject<List<Exception>>();
            }
            catch (Exception e)
            {
                Log.Error($"Error getting errors: {e}");

                try
                {
                    obj.Add(input.ErrorObj.ToObject<Exception>());
                }
                catch (Exception)
                {
                    obj.Add(new Exception(input.ErrorObj.ToString()));
                }
            }
            return obj;
        }
     

        /// <summary>
        /// Stores the activity log sent by the driver in the upload directory.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object ActivityLogUpload(dynamic parameters)
        {
            Log.Info("ActivityLog called by WTDDriver");
            this.GetDriver(parameters);
            bool? UploadSuccessful = false;
            if (RequestObject.ResultObj != null)
            {
                // Return success in upload
                UploadSuccessful = UploadFileToPortal(RequestObject.ResultObj.ToString(), Driver.StartExamData.CandidateExamID.ToString() + "ActivityLog.log", languageAlternative: "ActivityLog");
                var nextCommand = UploadSuccessful == false ? DriverFunction.CleanupLog : DriverFunction.GetResultBinFile;
                return CreateResponse(nextCommand);
            }

            return CreateResponse(DriverFunction.GetResultBinFile);
        }

        /// <summary>
        ///  Takes over the errors reported by the driver when it cleaned up.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object CleanUpUpdate(object parameters)
        {
            Log.Info("CleanUp called by WTDDriver");
            dynamic _requestObj = RequestObject;

            if (_requestObj.ErrorObj != null)
            {
                Driver.IsErrorLogCleaned = true;

                Driver.DriverErrors = GetErrors(_requestObj);

                if(Driver.DriverErrors.Count == 0)
                {
                    Driver.IsErrorLogCleaned = true;
                }
                
            }
            return CreateResponse(DriverFunction.Close);
        }


        /// <summary>
        /// Collects the driver's errors and stores the error and driver logs in the upload directory
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object GetDriverLogUpdate(object parameters)
        {
            Log.Info("GetDriverLog called by WTDDriver");
            dynamic _requestObj = RequestObject;

            if (_requestObj.ErrorObj != null)
            {
                try
                {

                    Driver.DriverErrors.AddRange(_requestObj.ErrorObj.ToObject<List<Exception>>());
                
                }
                catch (Exception)
                {
                    try
                    {
                       
                        Driver.DriverErrors.Add(_requestObj.ErrorObj.ToObject<Exception>());
                    }
                    catch (Exception)
                    {
                        // You cant add a null or string
                        Driver.DriverErrors.Add(new Exception(_requestObj.ErrorObj.ToString()));
                        
                    }
                }
                if (Driver.StartExamData != null)
                {
                    // Upload the file to portal
                    this.UploadFileToPortal(Newtonsoft.Json.JsonConvert.SerializeObject(Driver.DriverErrors), Driver.StartExamData.CandidateExamID.ToString() + "ErrorLog.log", "ErrorLog", true);
                }
            }

            var postResponse = (JsonResponse)null;
            if (RequestObject.ResultObj != null)
            {
                var OutResult = UploadFileToPortal(RequestObject.ResultObj.ToString(), Driver.StartExamData?.CandidateExamID + "Driver.log", "DriverLog");
                var nextFunction = OutResult && Driver.StartExamData != null && Driver.IsReadyForCleanup ? DriverFunction.CleanupExam : DriverFunction.CleanupLog;
                Driver.FilesReady = true;
                postResponse = CreateResponse(nextFunction);
            }
            else if (Driver.IsReadyForCleanup)
            {
                postResponse = CreateResponse(DriverFunction.CleanupExam);
            }
            else
            {
                postResponse = CreateResponse(DriverFunction.Close);
            }

            return postResponse;
        }


        /// <summary>
        /// Copies the results binary file sent by the driver into the upload directory
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object ResultsBinUpload(dynamic parameters)
        {
            Log.Info("ResultsBinUpload called by WTDDriver");

            GetDriver(parameters);
            bool? UploadSuccessful = false;
            if (RequestObject.ResultObj != null)
            {
                UploadSuccessful = MoveFileToUpload(RequestObject.ResultObj.ToString(), Driver.StartExamData.CandidateExamID.ToString() + "Results_Bin.zip", "BinResults", true);
                return CreateResponse(DriverFunction.GetDriverLog);
            }

            return CreateResponse(DriverFunction.GetDriverLog);
        }
        
        /// <summary>
        ///  Helper function for ResultsBinUpload copying the file into the upload directory of the driver
        /// </summary>
        /// <param name="stringToUpload"></param>
        /// <param name="fileName"></param>
        /// <param name="languageAlternative"></param>
        /// <returns></returns>
        public bool MoveFileToUpload(string stringToUpload, string fileName, string languageAlternative, bool AddToExamFiles = true)
        {
            
            
            try
            {
                if (!Directory.Exists(Driver.UploadDirectory))
                {
                    Directory.CreateDirectory(Driver.UploadDirectory);
                }

                File.Copy(stringToUpload, Path.Combine(Driver.UploadDirectory, fileName), true); 
                
            }
            catch (Exception)
            {
                // A file that cannot be copied is not listed, and the upload fails
                return false;
            }

            if (AddToExamFiles && !Driver.ExamFiles.Contains(fileName))
            {
                Driver.ExamFiles.Add(fileName);
            }

            return true;
        }

        public bool UploadFileToPortal(string stringToUpload, string fileName, string languageAlternative, bool AddToExamFiles = true)
        {
            byte[] filecontent = GetPossibleFileContent(stringToUpload);

            try
            {
                if (!Directory.Exists(Driver.UploadDirectory))
                {
                    Directory.CreateDirectory(Driver.UploadDirectory);
                }
                File.WriteAllBytes(Path.Combine(Driver.UploadDirectory, fileName), filecontent); ;
            }
            catch (Exception)
            {
                // A file that cannot be written is not listed, and the upload fails
                return false;
            }

            if (AddToExamFiles && !Driver.ExamFiles.Contains(fileName))
            {
                Driver.ExamFiles.Add(fileName);
            }

            return true;
        }


        /// <summary>
        /// Returns the binary content of the file if possibleName exists as a file, otherwise returns
        /// that string as a UTF-8 encoded byte array.
        /// </summary>
        public static byte[] GetPossibleFileContent(string possibleName)
        {
            // If the file can be found, get the content from that file
            if (possibleName.Length < 250 && File.Exists(possibleName))
            {
                return File.ReadAllBytes(possibleName);
            }

            // Otherwise, return this string as UTF-8
            return Encoding.UTF8.GetBytes(possibleName);
        }

        /// <summary>
        /// Returns a GetDriverLog response if the request did not complete successfully, otherwise null
        /// </summary>
        /// <returns></returns>
        private JsonResponse CheckRequestIsSuccess()
        {
            // Request failed if it did not complete successfully
            if (!(bool)RequestObject.CompletedSuccessfully)
            {
                return CreateResponse(Driver.StartExamData?.CandidateExamID.ToString() ?? "", DriverFunction.GetDriverLog);
            }

            return null;
        }
    }

}
