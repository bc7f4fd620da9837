namespace Obvorix.Driver.Data.Api
{
    /// <summary>
    /// Lifecycle of one exam run; values are fixed for integer exchange.
    /// </summary>
    public enum DriverState
    {
        UnStarted = 0,
        Started = 1,
        Paused = 2,
        Completed = 3,
        Errored = 4,
        Uploaded = 5,
        /// <summary>
        /// Log states the driver reports at init: a log left in App_Data, and one in an exam's
        /// own folder.
        /// </summary>
        Saved = 6,
        CurrentFolder = 7
    }
}
