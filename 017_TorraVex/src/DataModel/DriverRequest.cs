/*
 * Holds a driver call's outcome: result object, error object and success flag.
 */
namespace TorraVex.DataModel
{
    public class DriverRequest
    {
        public object ResultObj { get; set; }
        public object ErrorObj { get; set; }
        public bool CompletedSuccessfully { get; set; }
    }
}
