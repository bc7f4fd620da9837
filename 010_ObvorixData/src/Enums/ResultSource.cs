namespace Obvorix.Data.Enums
{
    /// <summary>
    /// Determines the target of the result
    /// </summary>
    public enum ResultSource
    {
        /// <summary>
        /// Default operational mode - the target of the exam result is the web portal.
        /// </summary>
        Portal,

        /// <summary>
        /// The target of the exam result is the local disk. This is not a typical operational mode.
        /// </summary>
        Offline,

        /// <summary>
        /// Used in update service contexts.
        /// </summary>
        UpdateService,

        /// <summary>
        /// Used in upload manager contexts.
        /// </summary>
        UploadManager
    }
}
