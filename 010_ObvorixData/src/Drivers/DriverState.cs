namespace Obvorix.Data.Drivers
{
    public enum DriverState
    {
        UnStarted,
        Started,
        Paused,
        Completed,
        Errored,//An error occurred while executing an exam
        /// <summary>
        /// Uploaded comes after Completed and Errored, marking the point where exam files may be
        /// removed.
        /// </summary>
        Uploaded, //Ends an exam session - OK to cleanup
        NONE = UnStarted,
        ExamInProcess = Started,
        ExamPaused = Paused,
    }
}
