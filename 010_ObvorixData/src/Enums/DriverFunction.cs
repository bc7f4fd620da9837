namespace Obvorix.Data.Enums
{
    /// <summary>
    /// Values are implicit, so members must stay in this order; Paused, the state, differs from
    /// Pause, the command.
    /// </summary>
    public enum DriverFunction
    {
        GetDriverLog,
        HealthCheck,
        AreExamsAvailable,
        StartExam,
        GetResults,
        CleanupExam,
        CleanupLog,
        GetActivityLog,
        Close,
        GetResultBinFile,
        Continue,
        Pause,
        Resume,
        Paused,
        Shutdown,
    }
}
