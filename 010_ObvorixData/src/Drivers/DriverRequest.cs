namespace Obvorix.Data.Drivers
{
    /// <summary>
    /// A generic driver outcome, with untyped result and error objects.
    /// </summary>
    public class DriverRequest
    {
        public  object ResultObj  { get; set; }
        public object ErrorObj { get; set; }
        public bool CompletedSuccessfully { get; set; }
    }
}
