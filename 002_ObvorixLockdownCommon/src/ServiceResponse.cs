using System;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// Encapsulates possible lockdown application responses objectified by the service.
    /// </summary>
    [Serializable]
    internal class ServiceResponse
    {
        // Request Status that captures the final outcome of processing a request.
        public RequestStatus Status
        { get; set; }

        // Payload of the response if any.
        public object ResponseObj
        { get; set; }

        // creates a response with no status and no payload.
        public ServiceResponse()
        {
            // A null Status means no outcome has been recorded yet.
            Status = null;
            ResponseObj = null;
        }

        // creates a response with the given status and no payload.
        public ServiceResponse(RequestStatus status)
        {
            // Use this when only an outcome is reported and no payload is needed.
            Status = status;
            ResponseObj = null;
        }
    }
}
