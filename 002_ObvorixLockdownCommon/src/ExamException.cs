using System;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// An error of the lockdown client or service, carrying the status it reports.
    /// </summary>
    public class ExamException : Exception
    {
        public RequestStatus Status
        { get; private set; }

        public ExamException(RequestStatus status)
            : this(status, null)
        { }

        public ExamException(RequestStatus status, Exception innerException)
            : base(status.Message, innerException)
        {
            Status = status;
        }

        /// <summary>
        /// The status an exception stands for: an ExamException's own, any other exception as
        /// UnexpectedError with its message.
        /// </summary>
        public static RequestStatus GetRequestStatus(Exception exc)
        {
            ExamException examException = exc as ExamException;
            return examException != null
                ? examException.Status
                : new RequestStatus(RequestStatusType.UnexpectedError, exc.Message);
        }
    }
}
