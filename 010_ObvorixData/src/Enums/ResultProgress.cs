namespace Obvorix.Data.Enums
{
    /// <summary>
    /// Determines scenario in which the result was provided to the consumer
    /// </summary>
    public enum ResultProgress
    {
        /// <summary>
        /// Unspecified comes first and is the default; the later failures follow exam order from
        /// init to cleanup.
        /// </summary>
        Unspecified,
        CompleteSuccess,
        FailedDuringInit, 
        FailedDuringExam,
        FailedDuringScoring,
        FailedDuringUploading,
        FailedDuringCleanup,
        Uploaded = CompleteSuccess
    }
}
