/*
 * Pairs a dynamically typed result object and error object with a completion flag.
 */
namespace Obvorix.Data.Drivers
{
    public class DriverRequest
    {
        public  dynamic ResultObj  { get; set; }
        public dynamic ErrorObj { get; set; }
        public bool CompletedSuccessfully { get; set; }
    }
}
