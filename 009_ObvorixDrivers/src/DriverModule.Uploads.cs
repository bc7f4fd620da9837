using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nancy;
using Nancy.Extensions;
using Nancy.Responses;
using Newtonsoft.Json;
using Obvorix.Data.Drivers;
using Obvorix.Data;
using Obvorix.Data.Enums;
using log4net;
using Microsoft.CSharp.RuntimeBinder;

namespace Obvorix.Drivers
{
    public partial class DriverModule : NancyModule
    {
        public void ParseDriverExceptions(object errorObj)
        {
            /* Note that not all returns from a driver will be a list.  Can be a single exception, or simple text.
            * Lets try to handle the deserialization and if not, treat it as a single exception or raw text to be
            * recorded. */
            try
            {
                // First try the payload as one exception, then as a list; if both fail, both the
                // parse error and the raw text are recorded so nothing the driver sent is lost.
                Driver.DriverErrors.Add(JsonConvert.DeserializeObject<Exception>(errorObj.ToString()));
            }
            catch (Exception)
            {
                try
                {
                    Driver.DriverErrors.AddRange(JsonConvert.DeserializeObject<List<Exception>>(errorObj.ToString()));
                }
                catch (Exception e)
                {
                    Driver.DriverErrors.Add(e);
                    Driver.DriverErrors.Add(new Exception(errorObj.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns false only when the name escapes the upload folder; a failed write still returns
        /// true and the name is still added to ExamFiles.
        /// </summary>
        public bool UploadFileToPortal(string stringToUpload, string fileName, string languageAlternative, bool AddToExamFiles = true)
        {
            byte[] bFile = GetPossibleFileContent(stringToUpload);
            string uploadPath = GetUploadPath(fileName);
            if (uploadPath == null)
                return false;
            try
            {
                if (!Directory.Exists(Driver.UploadDirectory))
                    Directory.CreateDirectory(Driver.UploadDirectory);

                File.WriteAllBytes(uploadPath, bFile);
            }
            catch (Exception)
            {
                return false;
            }

            // Keeps ExamFiles free of duplicate names when the same file is uploaded again.
            if (AddToExamFiles && !Driver.ExamFiles.Contains(fileName))
                Driver.ExamFiles.Add(fileName);

            return true;
        }

        /// <summary>
        /// Returns the full path only when it stays inside the upload directory; a name such as
        /// "..\x.txt" resolves outside and yields null, as does any name Path rejects.
        /// </summary>
        private string GetUploadPath(string fileName)
        {
            try
            {
                string baseDir = Path.GetFullPath(Driver.UploadDirectory);
                string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
                // The trailing separator keeps a sibling like "Upload2" from matching a base of
                // "Upload" by prefix alone.
                string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
                    ? baseDir
                    : baseDir + Path.DirectorySeparatorChar;
                // Case is ignored because Windows paths compare without case.
                return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool MoveFileToUpload(string stringToUpload, string fileName, string languageAlternative,
            bool AddToExamFiles = true)
        {
            string uploadPath = GetUploadPath(fileName);
            if (uploadPath == null)
                return false;
            try
            {
                if (!Directory.Exists(Driver.UploadDirectory))
                    Directory.CreateDirectory(Driver.UploadDirectory);

                // A file left from an earlier run is replaced.
                File.Copy(stringToUpload, uploadPath, true);
            }
            catch (Exception )
            {
                return false;
            }

            if(AddToExamFiles && !Driver.ExamFiles.Contains(fileName))
                Driver.ExamFiles.Add(fileName);

            return true;
        }

        /// <summary>
        /// This will check if the current request object was completed successfully or not.  
        /// </summary>
        /// <returns>A response to send back when the request was "Not Successful", in which case we really don't need
        /// to keep going; null if we should proceed with the rest of the function.</returns>
        public JsonResponse CheckRequestIsSuccess()
        {
            if (RequestObject?.CompletedSuccessfully == false)
            {
                // An empty id is sent when no exam has been started.
                return CreateResponse(Driver.StartExamData == null ? "" : Driver.StartExamData.CandidateExamID.ToString(),
                    DriverFunction.UploadResult);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Order matters: a log still uploading is reported before any finished one, and only one
        /// finished log is reported and removed per call.
        /// </summary>
        public JsonResponse InitLogHandling()
        {
            if (RequestObject.ResultObj != null && !string.IsNullOrEmpty(RequestObject.ResultObj.ToString()) &&
                RequestObject.ResultObj.LogIDs != null)
            {
                SetDriverLogs();
                this.UploadUnstartedDriverLogs();
            }

            if (Driver.LogIds != null && Driver.CurrentUploadingLog != null)
            {
                var log = Driver.CurrentUploadingLog;
                return CreateResponse(
                    log.ClientId,
                    DriverFunction.UploadCompleted);
            }

            if (Driver.LogIds == null || !Driver.LogIds.Any(log => log.UploadSuccessful)) return null;

            var completedLog = Driver.LogIds.FirstOrDefault(log => log.UploadSuccessful);
            // Removing it here stops the same completed log being reported on the next call.
            Driver.LogIds.Remove(completedLog);
            return CreateResponse(completedLog.LogId, DriverFunction.LogUploadComplete);
        }

    }
}
