/*
 * Pairs an HTTP status code with a numeric error code and two message texts.
 */
using System.Net;

namespace Obvorix.Data
{
    public sealed class StatusInfo
    {
        public HttpStatusCode StatusCode { get; set; }
        public int ErrorCode { get; set; }
        public string FriendlyMessage { get; set; }
        public string ErrorMessage { get; set; }
    }
}
