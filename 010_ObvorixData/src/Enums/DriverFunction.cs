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

        // The console's other names for the steps above: each is the same value, so the header
        // names it as declared first, the name the driver parses.
        StartAnExam = StartExam,
        INITIALIZE = StartExam,
        GetExamsAvailable = AreExamsAvailable,
        GET_EXAMS = AreExamsAvailable,
        Fulfillment = GetActivityLog,
        Log = GetResultBinFile,
        ReadyForUpload = GetDriverLog,
        CleanUpPending = CleanupExam,
        ReadyForCleanup = CleanupLog,
        Closing = Close,
        GOODBYE = Close,
        KILL = Close,
        PAUSE_EXAM = Pause,
        RESUME_EXAM = Resume,
        SoftwarePaused = Paused,

        /// <summary>
        /// Answers no driver step stands for; the driver closes on a name it does not know.
        /// </summary>
        READY_FOR_TASLIST = Shutdown + 1,
        SWITCH,
        SET_EXAM_ID,
        START_EXAM,
        END_EXAM,
        PAGE_FINISHED,
        END_DATA,
        READY,
        LOGS_FINISHED,
        Survey,
        Error,
        RestartReady,
        UploadResult,
        UploadCompleted,
        LogUploadComplete,
        WaitingToStartExam = READY_FOR_TASLIST,
    }
}
