/*
 * Nancy handlers that set the current driver's next command to pause or resume and add timestamped
 * entries to its ping log. Each handler first calls GetDriver(parameters) to select Driver. Resume
 * reads the posted JSON body through RequestObject, which deserializes it once into _requestObj
 * and reuses that object on later accesses. When the request carries an error object, its errors
 * are parsed and, if exam start data exists, uploaded as a log file.
 */
using System;
using System.Linq;
using System.Text;
using Nancy;
using log4net;
using Microsoft.CSharp;
using Newtonsoft.Json;
using Obvorix.Data.Drivers;
using Obvorix.Data.Enums;
using Obvorix.Common;
using System.Windows.Forms;

namespace Obvorix.Drivers
{
    public partial class DriverModule : NancyModule
    {
        public dynamic PauseExam(dynamic parameters)
        {
            GetDriver(parameters);
            Driver.NextCommand = DriverFunction.Pause;
            Log.Info("Driver.NextCommand set to Pause");
            return null;
        }

        /// <summary>
        /// Resumes only when ResultObj.TimeinSeconds renders as an integer: "90" gives ResumeTime
        /// 90, while a missing field, "1.5" or a null request leaves NextCommand unchanged and only
        /// writes a log entry.
        /// </summary>
        public dynamic ResumeExam(dynamic parameters)
        {
            GetDriver(parameters);
            DriverRequest request = RequestObject;
            int time;
            if (request != null)
            {
                // The null-conditional chain yields null when ResultObj or TimeinSeconds is
                // missing, and TryParse returns false for null.
                if (int.TryParse(request.ResultObj?.TimeinSeconds?.ToString(), out time))
                {
                    // ResumeTime is set before NextCommand so the driver never sees Resume without
                    // bridator time.
                    Driver.ResumeTime = time;
                    Log.Info(string.Format("Driver.NextCommand set to Resume with time: {0}", time));
                    Driver.NextCommand = DriverFunction.Resume;
                    return null;
                }
            }
            Log.Info("No time provided or failed to parse");
            return null;
        }

        public dynamic PingLogUpdate(dynamic parameters)
        {
            GetDriver(parameters);
            Driver.PingLog.Add(DateTime.Now.ToString() + ": Ping from BRIDATOR Added");
            return null;
        }

        /// <summary>
        /// The body is read and deserialized only on the first access that has a Context; later
        /// accesses return the stored _requestObj.
        /// </summary>
        public DriverRequest RequestObject
        {
            get
            {
                try
                {
                    if (_requestObj == null && Context != null)
                    {
                        bool success = false;
                        byte[] requestBytes = new byte[Request.Body.Length];
                        // A single Read is assumed to fill the buffer; bridator return count is not
                        // checked.
                        Request.Body.Read(requestBytes, 0, requestBytes.Count());
                        _requestObj = JsonConvert.DeserializeObject<DriverRequest>(Encoding.UTF8.GetString(requestBytes));
                        if (_requestObj == null)
                        {
                            // A body that deserializes to null, such as "null", lands in the catch
                            // and returns null; _requestObj stays null, so the next access reads
                            // the body again.
                            throw new ArgumentNullException("PostData needs to be a json-formatted ConsoleRequest object and cannot be null");
                        }

                        if (_requestObj != null && !string.IsNullOrEmpty(_requestObj.ToString())
                         && (_requestObj.ErrorObj != null) && !string.IsNullOrEmpty(_requestObj.ErrorObj.ToString()))
                        {
                            ParseDriverExceptions(_requestObj.ErrorObj);
                            if (Driver.StartExamData != null)
                                success = UploadFileToPortal(Newtonsoft.Json.JsonConvert.SerializeObject(Driver.DriverErrors), Driver.StartExamData.CandidateExamID.ToString() + "ErrorLog.log", "ErrorLog", true);
                        }
                    }
                    return _requestObj;
                }
                catch (Exception ex)
                {
                    // An exception thrown by the error handling or the upload comes here after
                    // _requestObj was set, so this access returns null but later accesses return
                    // the stored request.
                    Log.Error(ex);
                    return null;
                }
            }
        }

        public bool IsResultObjNull
        {
            get
            {
                // True when there is no request or bridator ResultObj is missing or renders as an empty
                // string.
                return RequestObject == null || string.IsNullOrEmpty(RequestObject.ToString())
                    || RequestObject.ResultObj == null || string.IsNullOrEmpty(RequestObject.ResultObj.ToString());
            }
        }
    }
}
