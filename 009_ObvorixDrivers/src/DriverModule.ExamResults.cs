/*
 * Nancy request handlers for driver callbacks, each of which first calls GetDriver to load the
 * Driver state for the request. They then read the posted request object, update that Driver's
 * exam availability, results, errors or cleanup flag, and reply through CreateResponse. The
 * DriverFunction passed to CreateResponse is the next step handed back to the caller.
 */
using Obvorix.Data.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obvorix.Drivers
{
    public partial class DriverModule : Nancy.NancyModule
    {
        public object ExamsAvailable(dynamic parameters)
        {
            GetDriver(parameters);

            if (!IsResultObjNull)
            {
                foreach (var exam in RequestObject.ResultObj.ToObject<Dictionary<string, bool>>())
                {
                    // The indexer adds new exam keys and overwrites existing ones, so a later
                    // report for the same exam replaces the earlier value.
                    Driver.ExamsAvailable.Exams[exam.Key] = exam.Value;
                    Log.Info($"Exam {exam.Key} is available? {exam.Value}");
                }
            }

            return CreateResponse(DriverFunction.Closing, false);
        }

        private object ExamResults(dynamic parameters)
        {
            GetDriver(parameters);

            if (Driver.StartExamData == null)
            {
                return CreateResponse(DriverFunction.Closing, false);
            }

            // The next step is Survey for survey exams and Fulfillment for all others, unless an
            // error below changes it.
            var driverFunction = Driver.StartExamData.IsSurvey ? DriverFunction.Survey : DriverFunction.Fulfillment;

            if (!IsResultObjNull && RequestObject.CompletedSuccessfully)
            {
                Driver.ResultData = RequestObject.ResultObj;

                // ClosedEvent is signalled only when no survey step remains, either as the current
                // exam or as a follow-up.
                if (!Driver.StartExamData.IsSurvey && !Driver.HasSurvey)
                {
                    Driver.ClosedEvent.Set();
                }
            }

            if (RequestObject?.ErrorObj != null)
            {
                try
                {
                    // If the error text cannot be read back as a serialized Exception, its raw
                    // text is wrapped in a new Exception instead.
                    Driver.DriverErrors.Add(JsonConvert.DeserializeObject<Exception>(RequestObject.ErrorObj.ToString()));
                }
                catch (Exception)
                {
                    Driver.DriverErrors.Add(new Exception(RequestObject.ErrorObj.ToString()));
                }

                // On error, a non-survey exam gets the enum's zero value rather than Fulfillment.
                driverFunction = Driver.StartExamData.IsSurvey ? DriverFunction.Survey : default(DriverFunction);
            }

            // This is false when RequestObject is null or CompletedSuccessfully is not true.
            Driver.IsReadyForCleanup = RequestObject?.CompletedSuccessfully == true;

            return CreateResponse(driverFunction, false);
        }

        public static byte[] GetPossibleFileContent(string possibleName)
        {
            // The string is treated as a path only if it is under 250 characters and names an
            // existing file. Otherwise, for example with a missing "a.txt", the string's own UTF-8
            // bytes are returned.
            if (possibleName.Length < 250 && File.Exists(possibleName))
            {
                return File.ReadAllBytes(possibleName);
            }
            else
            {
                return Encoding.UTF8.GetBytes(possibleName);
            }
        }

        public object ActivityLogUpload(dynamic parameters)
        {
            GetDriver(parameters);
            DriverFunction driverFunction = DriverFunction.Log;

            if (!IsResultObjNull)
            {
                // A successful upload keeps the Log step, and a failed one moves to Closing. If
                // StartExamData is null, the file name is just "ActivityLog.log".
                driverFunction = UploadFileToPortal(_requestObj.ResultObj.ToString(), Driver.StartExamData?.CandidateExamID + "ActivityLog.log", "ActivityLog") ? DriverFunction.Log : DriverFunction.Closing;
            }

            return CreateResponse(driverFunction, false);
        }
    }
}
