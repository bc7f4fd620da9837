/*
 * Carries a callback address as a base URL and an endpoint.
 */
namespace Common.Metrics
{
    public class OfficeCallbackUrl
    {
        public string BaseUrl { get; set; }
        public string EndPoint { get; set; }
    }
}
