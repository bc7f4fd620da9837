/*
 * Nancy route handlers for the end of an exam run: uploading binary results, uploading the driver
 * log, marking cleanup, and restarting the exam application. Each handler first calls
 * GetDriver(parameters) and then works on Driver. The upload handlers use _requestObj.ResultObj
 * only when IsResultObjNull is false. Every handler answers through CreateResponse with a
 * DriverFunction telling the caller its next step.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Nancy;
using Obvorix.Data.Drivers;
using Obvorix.Data.Enums;
using Nancy.ModelBinding;
using log4net;
using Obvorix.Common;
using System.IO.Compression;

namespace Obvorix.Drivers
{
    public partial class DriverModule : NancyModule
    {
        public object ResultsBinUpload(dynamic parameters)
        {
            GetDriver(parameters);

            var driverFunction = DriverFunction.ReadyForUpload;
            if (!IsResultObjNull)
            {
                // A successful move keeps ReadyForUpload, and a failed one moves on to
                // ReadyForCleanup. The name has no separator, so exam ID "123" gives
                // "123Results_Bin.zip". With no start data, the ?. gives null and the name is just
                // "Results_Bin.zip".
                driverFunction = MoveFileToUpload(_requestObj.ResultObj.ToString(), Driver.StartExamData?.CandidateExamID + "Results_Bin.zip", "BinResults", false) ? DriverFunction.ReadyForUpload : DriverFunction.ReadyForCleanup;
            }
            // Runs even when ResultObj is null, so an upload log with no start data is always
            // marked successful.
            if (Driver.StartExamData == null && Driver.CurrentUploadingLog != null)
            {
                Driver.CurrentUploadingLog.UploadSuccessful = true;
            }
            return CreateResponse(driverFunction);
        }

        private object CleanUp(dynamic parameters)
        {
            GetDriver(parameters);
            Driver.IsErrorLogCleaned = true;
            // Only sets the flag and passes no next driver function.
            return CreateResponse(null);
        }

        private object GetDriverLog(dynamic parameters)
        {
            try
            {
                GetDriver(parameters);
                var driverFunction = DriverFunction.ReadyForCleanup;

                if (!IsResultObjNull)
                {
                    // UploadFileToPortal is evaluated first, so the upload always runs when
                    // ResultObj is present. CleanUpPending needs a successful upload, start data,
                    // QADriverMode off and IsReadyForCleanup; any other case gives
                    // ReadyForCleanup.
                    driverFunction = UploadFileToPortal(_requestObj.ResultObj.ToString(),
                        Driver.StartExamData?.CandidateExamID + "Driver.log", "DriverLog")
                        && Driver.StartExamData != null
                 && !Driver.StartExamData.QADriverMode && Driver.IsReadyForCleanup ? DriverFunction.CleanUpPending : DriverFunction.ReadyForCleanup;

                    if (FileTrack != null)
                    {
                        Log.Info("Deleting file track through normal flow.");
                        // Errors are logged and swallowed so the response is still sent.
                        try
                        {
                            FileTrack.DeleteStateFile(Log);
                        }
                        catch (Exception e)
                        {
                            Log.Error("Error deleting state file", e);
                        }
                    }
                }
                // Set whether or not a log was uploaded.
                Driver.FilesReady = true;
                return CreateResponse(driverFunction);
            }
            finally
            {

            }
        }


        public object RestartApplication(dynamic parameters)
        {
            GetDriver(parameters);
            var searchResult = Driver.StartExamData;
            var processName = string.Empty;

            try
            {
                var processNames = searchResult.ProcessName.Split('|');
                // Only a value with exactly two '|' parts sets a name; otherwise processName stays
                // empty.
                if (processNames != null && processNames.Count() == 2)
                {
                    // The process lookup takes the name without bridator extension, so "Exam.exe|x"
                    // gives "Exam".
                    processName = processNames[0].EndsWith(".exe") ? processNames[0].Replace(".exe", "") : processNames[0];
                }
               
                Log.Info("Process name :" + processName);
                var processObj = Process.GetProcessesByName(processName).FirstOrDefault();
                var arg = "";
                if(processObj != null)
                {
                    // A process found by name holds no start arguments, so the new process is
                    // started with those of the exam's start data.
                    arg = searchResult.ProcessArguments;
                }
                Log.Info("Process path :" + searchResult.FullProcessName + ",Process args:" + arg);
                // The running instance is killed before the new one starts.
                if (processObj != null && !processObj.HasExited)
                {
                    processObj.Kill();
                }
                // If no process was found by name, arg is still "", so the application starts
                // without arguments.
                var privateProcessObj = Process.Start(searchResult.FullProcessName, arg);
                privateProcessObj.WaitForInputIdle();
                while (privateProcessObj.MainWindowHandle == IntPtr.Zero)
                {
                    Thread.Sleep(10000);
                }
            }
            catch (Exception)
            {
                return CreateResponse(DriverFunction.Error);
            }

            return CreateResponse(DriverFunction.RestartReady);
        }


    }
}
