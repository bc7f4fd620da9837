/*
 * Holds a driver call's outcome: a result, an error and a success flag.
 */
namespace Obvorix.Driver.Data.Api
{
    public class DriverRequest
    {
        public object ResultObj { get; set; }

        public object ErrorObj { get; set; }

        public bool CompletedSuccessfully { get; set; }
    }
}
