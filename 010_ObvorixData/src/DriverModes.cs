namespace Obvorix.Data
{
    /// <summary>
    /// Default is the first member, so an unset DriverModes value means full screen with results
    /// submitted.
    /// </summary>
    public enum DriverModes
    {
        /// <summary>
        /// Full screen executing with navigation functionality available, will submit results
        /// </summary>
        Default,

        /// <summary>
        /// Represents a maximized executing version with navigation functionality available, used primarily for development, will not submit results
        /// </summary>
        Debug
    }
}
