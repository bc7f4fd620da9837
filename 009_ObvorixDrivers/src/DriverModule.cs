using System;
using System.Linq;
using System.Threading;
using Obvorix.Data.Drivers;
using Obvorix.Data.Enums;
using Common;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Nancy;
using Nancy.Responses;
using Newtonsoft.Json;

namespace Obvorix.Drivers
{
    public partial class DriverModule : NancyModule
    {
        private DriverRequest _requestObj;
        public HostDriver Driver;

        /// <summary>
        /// Builds a new track on every read, so callers should hold the result instead of reading
        /// this repeatedly. Returns null when the driver or bridator start exam data is missing, or when
        /// Init throws; the error is logged instead of passed to the caller.
        /// </summary>
        FileTrack FileTrack
        {
            get
            {
                FileTrack retVal = null;

                if(Driver!=null && Driver.StartExamData!=null)
                {
                    var candidateExamId = Driver.StartExamData.CandidateExamID;
                    var candidateId = Driver.StartExamData.CandidateID;

                    Log.Info( string.Format("Creating track file for {0} and candidate {1}",candidateExamId,candidateId));

                    try
                    {
                        retVal = FileTrack
                            .Init(Driver.StartExamData, Driver.DriverPath,
                                candidateId,
                                candidateExamId.ToString(),
                                Log);
                    }
                    catch(Exception ex)
                    {
                        Log.Error("Error initializing FileTrack",ex);
                    }
                }
                else
                {
                    Log.Warn("Unable to create track file.  Either driver is null or the start exam data is null");
                }
                return retVal;
            }
        }

        public DriverModule() : base("{ver?}/v1/Driver/{DriverName}")
        {
            #region Exam Endpoints
            //BEGIN EXAM ENDPOINTS
            Post["/CurrentExam/CleanUp"] = CleanUp;
            Post["/CurrentExam/ActivityLog"] = ActivityLogUpload;
            Post["/CurrentExam/Results"] = ExamResults;
            Post["/CurrentExam/ResultBinFile"] = ResultsBinUpload;

            Post["/ExamsAvailable"] = ExamsAvailable;
            Post["/HealthCheck"] = HealthCheck;
            Post["/DriverLog"] = GetDriverLog;
            Post["/Restart"] = RestartApplication;
            Post["/Init"] = DefaultEndpoint;
            Post["/"] = DefaultEndpoint;

            // Passes ping: true so the response can be treated as a ping.
            Get["/Ping"] = (parameters) => CreateResponse(GetDriver(parameters).NextCommand, ping: true);

            //App Control Endpoints
            Post["/Pause"] = Pause;
            Post["/Resume"] = Resume;

            //We can receive GET requests at anytime to check the status of the driver
            Get["/"] = (parameters) => new JsonResponse(
                    ApiServerHost.Drivers.FirstOrDefault(m => m.DriverName == parameters.DriverName)
                    , new DefaultJsonSerializer() { RetainCasing = true }
                );

            Post["/PauseExam"] = PauseExam;
            Post["/ResumeExam"] = ResumeExam;
            #endregion
        }

        /// <summary>
        /// Polls once a second but checks the driver's last request only every fifth pass (i % 5 ==
        /// 0), so a silent driver is caught between 60 and about 65 seconds after bridator last request.
        /// </summary>
        private void CheckPing(dynamic parameters)
        {
            GetDriver(parameters);
            var i = 0;

            while (!StopPing)
            {
                if (i % 5 == 0)
                {
                    //Check
                    if (Driver.LastRequest != DateTime.MinValue)
                    {
                        if ((DateTime.Now - Driver.LastRequest).TotalSeconds >= 60)
                        {
                            // Leaves the loop after a restart so one silence triggers a single
                            // restart.
                            RestartApplication(parameters);
                            break;
                        }
                    }
                }

                Thread.Sleep(1 * 1000);
                i++;
            }
            Log.Info("Stopped Checking for Ping");
            // Clears the stop flag and the last request time on exit, so a later watchdog starts
            // fresh and does not react to the old timestamp.
            StopPing = false;
            Driver.LastRequest = DateTime.MinValue; ;
        }

        public object Pause(dynamic parameters)
        {
            Log.Info("Driver called Pause endpoint");
            GetDriver(parameters);
            var request = RequestObject;
            if (request != null)
            {
                // Driver errors are replaced, not appended, and only when the request reports
                // failure with an error object attached.
                if (request.ErrorObj != null && !request.CompletedSuccessfully)
                {
                    Driver.DriverErrors = request.ErrorObj.ToList<Exception>();
                }
            }

            return CreateResponse(DriverFunction.SoftwarePaused);
        }

        public object Resume(dynamic parameters)
        {
            Log.Info("Driver called Resume endpoint");
            GetDriver(parameters);

            return CreateResponse(DriverFunction.WaitingToStartExam);
        }
    }
}
