using System;

namespace Obvorix.Common
{
    /// <summary>
    /// New instances have AutoUpdate on with interval and time both zero. Nothing here validates or
    /// interprets these values.
    /// </summary>
    public class UpdateScheduler
    {
        /// <summary>
        /// Gets or sets a value indicating whether [automatic update].
        /// </summary>
        /// <value><c>true</c> if [automatic update]; otherwise, <c>false</c>.</value>
        public bool AutoUpdate { get; set; } = true;
        /// <summary>
        /// Gets or sets the update interval.
        /// </summary>
        /// <value>The update interval.</value>
        public TimeSpan UpdateInterval { get; set; } = TimeSpan.Zero;
        /// <summary>
        /// Gets or sets the update time.
        /// </summary>
        /// <value>The update time.</value>
        public TimeSpan UpdateTime { get; set; } = TimeSpan.Zero;
    }
}
