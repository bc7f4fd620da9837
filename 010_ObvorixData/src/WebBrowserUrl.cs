/*
 * Target, error and completion URLs, held in a struct that is copied by value.
 */
namespace Obvorix.Data
{
    public struct WebBrowserUrl
    {
        public string TargetUrl;
        public string ErrorUrl;
        public string CompletedUrl;
    }
}
