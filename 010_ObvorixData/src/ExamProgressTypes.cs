namespace Obvorix.Data
{
    /// <summary>
    /// Represents the completion level for the user's exam attempt.
    /// </summary>
    public enum ExamProgressTypes
    {
        /// <summary>
        /// Default value - represents objects that are unset or in an un-exercisable state.
        /// </summary>
        None,

        /// <summary>
        /// Represents a successfull exam attempt - all required types of content were completed for this exam version.
        /// </summary>
        Completed,

        /// <summary>
        /// Represents a successfull attempt, although one or more content types were omitted for this exam version.
        /// </summary>
        Partial
    }
}
