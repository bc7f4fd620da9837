using System;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;
using Obvorix.Lockdown.Common.Model;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// Encapsulates and sends specific service lockdown application command requests.
    /// </summary>
    [Serializable]
    internal class ServiceRequest
    {
        /// <summary>
        /// Supported actions embedded in the client requests sent to the service.
        /// </summary>
        public enum ActionType
        {
            Init,
            Lock,
            Unlock,
            UnlockForced,
            Registry,
            Lockdown = Lock,
            ReleaseOriginalLockdown = Unlock,
            ReleaseDefaultLockdown = UnlockForced,
            REGISTRY = Registry
        }

        // the request action.
        public ActionType Action
        { get; set; }

        // credentials issued by client UI to client service
        public string AuthorizationToken
        { get; set; }

        // the SID indentifying the user making the request
        public string CurrentUserSID
        { get; set; }

        // the format in which the response is sent.
        public PipeServices.SerializationFormat ResponseFormat
        { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ServiceRequest()
            : this(ActionType.Init)
        { }

        /// <summary>
        /// Overloaded contructor with explicit action.
        /// </summary>
        public ServiceRequest(ActionType actionType)
        {
            Action = actionType;
        }

        /// <summary>
        /// Sends the request object to a named pipe instance created by the service
        /// to get an appropriate response.
        /// </summary>
        public ServiceResponse Process()
        {
            ServiceResponse response = null;
            SafeFileHandle handle = null;      //file handle
            FileStream fs = null;

            try
            {
                // Init is the action a parameterless request gets, so a request whose action was
                // never set is rejected before any token check or pipe connection.
                if (Action == ActionType.Init)
                {
                    // no requests made for doing nothing.
                    throw new ExamException(new RequestStatus(RequestStatusType.InvalidServiceRequest));
                }

                //make sure this client is permitted to make this request
                // by validating the token passed to it through the power plugin.
                string formatCode;
                // Validate also returns the format code. A request that fails validation never
                // opens the pipe and ends as AuthorizationFailure (216).
                if (!Credentials.Validate(AuthorizationToken, out formatCode))
                {
                    throw new ExamException(new RequestStatus(RequestStatusType.AuthorizationFailure));
                }

                // Only the exact code "RenveMexSimple" selects Simple; any other value, including
                // null, selects Binary. This is set before sending, so the service serializes bridator
                // reply in the same format the client reads it with.
                ResponseFormat = (formatCode == "RenveMexSimple")      //Cert exam uses simple format, else power plugin uses binary
                    ? PipeServices.SerializationFormat.Simple
                    : PipeServices.SerializationFormat.Binary;

                //store the security ID of the user making the request
                CurrentUserSID = null;
                // CurrentUserSID was cleared just above, so a SID left over from an earlier
                // Process call on this object is never sent.
                var currentUserId = WindowsIdentity.GetCurrent();
                if (currentUserId != null)
                {
                    CurrentUserSID = currentUserId.User.ToString();
                }

                // With no SID the request cannot be tied to a user, so it stops here as
                // InvalidUserSid (211) before touching the pipe.
                if (string.IsNullOrEmpty(CurrentUserSID))
                {
                    throw new ExamException(new RequestStatus(RequestStatusType.InvalidUserSid));
                }

                //create the file handle to the parent/service machine.
                handle = WinAPI.CreateFile(
                            PipeServices.PipeName,
                            FileAccess.ReadWrite,
                            FileShare.None,
                            IntPtr.Zero,
                            FileMode.Open,
                            WinAPI.FILE_FLAG_OVERLAPPED,
                            IntPtr.Zero);


                // FileMode.Open only connects to a pipe the service already created. If no
                // instance is available, the handle is invalid and the failure is reported as
                // ClientConnectionFailure (501).
                if (handle.IsInvalid)
                {
                    throw new ExamException(new RequestStatus(RequestStatusType.ClientConnectionFailure));
                }

                // The stream is opened as asynchronous to match FILE_FLAG_OVERLAPPED on the
                // handle.
                fs = new FileStream(handle, FileAccess.ReadWrite, PipeServices.BufferMax, true);
                PipeServices.ClientSendRequest(fs, this);

                // The request is flushed through the handle before the client waits for the reply.
                WinAPI.FlushFileBuffers(handle);

                response = PipeServices.ClientGetResponse(fs, ResponseFormat);
            }
            catch (Exception exc)
            {
                // Every failure, whether validation, connection or transfer, becomes a response
                // carrying a status derived from the exception. Callers get a status instead of an
                // exception.
                if (response == null)
                {
                    response = new ServiceResponse();
                }
                response.Status = ExamException.GetRequestStatus(exc);
            }
            finally
            {
                if (fs != null)
                {
                    // The stream is closed before the handle it wraps. Closing the handle
                    // afterwards also covers the case where the stream was never created.
                    fs.Close();
                }
                if (handle != null)
                {
                    handle.Close();
                }

                // This guarantees Process never returns null.
                if (response == null)
                {
                    response = new ServiceResponse(new RequestStatus(RequestStatusType.UnexpectedClientError));
                }
            }

            return response;
        }
    }
}
